using IPropertyGrid.ITPropertyDef;
using IPropertyGrid.MISC;
using IPropertyGrid.UIAppearance;
using System.Windows.Forms;

namespace IPropertyGrid.InputControls;

/// <summary>
/// Textfeld für den Wert einer Zeile (Text, Anzahl, URL, Datei und Pfad, Masse, angeforderte Eingaben).
/// Zeigt den gemeinsamen Wert oder "verschieden". Enter oder Verlassen mit geändertem Text übernimmt
/// (Verlassen in ein anderes Textfeld nicht), Escape stellt den alten Wert wieder her.
/// </summary>
public class UcValueInput : UserControl
{
    private readonly TextBox textBox;
    private string oldValue;
    private bool filling;

    public event MyUcValueInputHandler OnValueChanged;
    public event MyUcValueMouseEnterHandler MyUcValueOnMouseEnter;
    public event MyUcValueMouseLeaveHandler MyUcValueOnMouseLeave;

    public UcValueInput(ITPropertyCollection coll)
    {
        iTPropertyCollection = coll;
        oldValue = Misc.CommonValue(coll);

        textBox = new TextBox
        {
            Dock = DockStyle.Fill,
            BackColor = ControlColors.CtrlBack,
            ForeColor = ControlColors.WndText
        };
        filling = true;
        textBox.Text = oldValue;
        filling = false;

        Controls.Add(textBox);
        Dock = DockStyle.Fill;
        Height = textBox.Height;
        BackColor = ControlColors.CtrlBack;

        textBox.TextChanged += (s, e) => { if (!filling) IsInEditMode = textBox.Text != oldValue; };
        textBox.KeyDown += TextBox_KeyDown;
        textBox.Leave += TextBox_Leave;
        textBox.MouseEnter += (s, e) => MyUcValueOnMouseEnter?.Invoke(this);
        textBox.MouseLeave += (s, e) => MyUcValueOnMouseLeave?.Invoke(this);
        MouseEnter += (s, e) => MyUcValueOnMouseEnter?.Invoke(this);
        MouseLeave += (s, e) => MyUcValueOnMouseLeave?.Invoke(this);

        LinkOnClick = GetLink();
        ApplyReadOnly();
    }

    public ITPropertyCollection iTPropertyCollection { get; }

    /// <summary>Der Anwender hat getippt, aber noch nicht bestätigt.</summary>
    public bool IsInEditMode { get; private set; }

    /// <summary>Der eingegebene Text.</summary>
    public string value => textBox.Text;

    /// <summary>Ordner, Datei oder Web-Adresse einer Pfad-/URL-Zeile, sonst leer.</summary>
    public string LinkOnClick { get; }

    /// <summary>Schreibschutz aus der Definition; Datei- und Massezeilen sind hier immer schreibgeschützt.</summary>
    public void ApplyReadOnly()
    {
        var def = iTPropertyCollection.ITPropertyDisplayDef;
        textBox.ReadOnly = def.ReadOnly
            || def.DataType == DataTypeEnum.FullFilenameProperty
            || def.DataType == DataTypeEnum.FilenameProperty
            || def.DataType == DataTypeEnum.DirectoryProperty
            || def.DataType == DataTypeEnum.MassProperty;
        textBox.BackColor = ControlColors.CtrlBack;
    }

    private void TextBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            e.SuppressKeyPress = true;
            if (IsInEditMode)
                Confirm();
        }
        else if (e.KeyCode == Keys.Escape)
        {
            e.SuppressKeyPress = true;
            filling = true;
            textBox.Text = oldValue;
            filling = false;
            IsInEditMode = false;
        }
    }

    /// <summary>
    /// Verlassen übernimmt, außer der Fokus geht in ein anderes Textfeld: dann bleibt die Eingabe
    /// offen und Form1 bietet sie beim Bestätigen des anderen Felds mit an. Die Übernahme läuft
    /// nach dem Fokuswechsel, weil der Neuaufbau die Felder und das angeklickte Control entsorgt.
    /// </summary>
    private void TextBox_Leave(object sender, EventArgs e)
    {
        if (!IsInEditMode)
            return;
        BeginInvoke(new Action(() =>
        {
            var aktiv = FindForm()?.ActiveControl;
            if (IsInEditMode && !IsDisposed && !(aktiv is UcValueInput || aktiv?.Parent is UcValueInput))
                Confirm();
        }));
    }

    private void Confirm()
    {
        IsInEditMode = false;
        oldValue = textBox.Text;
        OnValueChanged?.Invoke(this, new MyUcValueInputArgs(iTPropertyCollection, textBox.Text));
    }

    private string GetLink()
    {
        var def = iTPropertyCollection.ITPropertyDisplayDef;
        string common = oldValue;
        if (common == Constants._VERSCHIEDEN_ || string.IsNullOrEmpty(common))
            return string.Empty;

        switch (def.DataType)
        {
            case DataTypeEnum.URLProperty:
                return Uri.TryCreate(common, UriKind.Absolute, out Uri uri)
                       && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) ? common : string.Empty;
            case DataTypeEnum.DirectoryProperty:
            case DataTypeEnum.FullFilenameProperty:
            case DataTypeEnum.FilenameProperty:
                // Vollständiger Name aus dem Dokument des ersten Eintrags
                var p = iTPropertyCollection.ITProperties[0];
                var doc = p.DocOrOcc as Inventor.Document ?? p.DocFromOcc as Inventor.Document
                          ?? (p.DocOrOcc as Inventor.ComponentOccurrence)?.Definition?.Document as Inventor.Document;
                string full = doc?.FullFileName;
                if (string.IsNullOrEmpty(full))
                    return def.DataType == DataTypeEnum.FilenameProperty ? string.Empty : common;
                return def.DataType == DataTypeEnum.DirectoryProperty ? System.IO.Path.GetDirectoryName(full) : full;
        }
        return string.Empty;
    }
}
