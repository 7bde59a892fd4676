/*
 * Builds a combo box for one row and reports a value only once the user has committed it. The
 * constructor fills the list from the shared value, the defaults and the values already present,
 * then preselects the common value and records it as both startText and lastText. A pick from the
 * list goes through Picked, and typed text is committed with Enter or Leave. Both paths end in
 * Confirm, which drops a repeat of lastText and anything raised while filling is set. Select lets
 * the caller set a value from outside, either silently or as if the user had chosen it.
 */
using IPropertyGrid.ITPropertyDef;
using IPropertyGrid.MISC;
using IPropertyGrid.UIAppearance;
using System.Windows.Forms;

namespace IPropertyGrid.InputControls;

/// <summary>
/// Auswahlfeld für Vorgabewerte, Ja/Nein, Material/Darstellung und verschiedene Werte.
/// Controls[0] ist ein Panel mit der ComboBox. Meldet die Auswahl bzw. den bestätigten Text (Enter/Verlassen).
/// </summary>
public class UcComboBoxXT : UserControl
{
    private readonly ComboBox comboBox;
    private readonly ITPropertyCollection coll;
    private bool filling;
    private string lastText;
    private readonly string startText;

    public event MyUcComboBoxEventHandler OnValueChanged;
    public event MyUcComboBoxMouseEnterHandler MyOnMouseEnter;
    public event MyUcComboBoxMouseLeaveHandler MyOnMouseLeave;

    public UcComboBoxXT(ITPropertyCollection coll)
    {
        this.coll = coll;
        var def = coll.ITPropertyDisplayDef;
        // Fixed rows, yes/no, material, appearance and mass rows get a DropDownList, so only
        // listed entries can be chosen; all other rows also accept free text.
        bool fest = def.Fix
            || def.DataType == DataTypeEnum.BoolProperty
            || def.DataType == DataTypeEnum.MaterialProperty
            || def.DataType == DataTypeEnum.AppearanceProperty
            || def.DataType == DataTypeEnum.MassProperty;

        comboBox = new ComboBox
        {
            Dock = DockStyle.Fill,
            DropDownStyle = fest ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown,
            BackColor = ControlColors.CtrlBack,
            ForeColor = ControlColors.WndText
        };

        // Einträge: "verschieden", Vorgabewerte, vorhandene Werte, "nicht vorhanden"
        string common = Misc.CommonValue(coll);
        var items = new List<string>();
        // This local helper skips null, empty and duplicate entries and keeps the first position,
        // so an empty common value never becomes a list item.
        void Add(string s) { if (!string.IsNullOrEmpty(s) && !items.Contains(s)) items.Add(s); }
        if (common == Constants._VERSCHIEDEN_)
            Add(Constants._VERSCHIEDEN_);
        foreach (var s in def.DefaultValues)
            Add(s);
        foreach (var p in coll.ITProperties.Where(p => p.Prop != null))
            Add(p.Value);
        // The "not present" entry appears only when entries with and without the property are
        // mixed; if no entry has the property, the list holds just the defaults.
        if (coll.ITProperties.Any(p => p.Prop == null) && coll.ITProperties.Any(p => p.Prop != null))
            Add(Constants._NICHT_VORHANDEN_);

        filling = true;
        comboBox.Items.AddRange(items.ToArray());
        // IndexOf returns -1 when common is not in the list, for example an empty common value,
        // which leaves nothing selected.
        comboBox.SelectedIndex = items.IndexOf(common);
        if (comboBox.SelectedIndex < 0 && !fest)
            comboBox.Text = common;
        filling = false;
        // startText is the fallback for Select, and lastText lets Confirm ignore a commit of
        // unchanged text.
        lastText = startText = comboBox.Text;

        var panel = new Panel { Dock = DockStyle.Fill, Margin = Padding.Empty };
        panel.Controls.Add(comboBox);
        Controls.Add(panel);
        Dock = DockStyle.Fill;
        Height = comboBox.Height;

        comboBox.SelectedIndexChanged += (s, e) => Picked();
        // One pick can trigger both SelectedIndexChanged and DropDownClosed; the second call sees
        // text equal to lastText and is dropped in Confirm.
        comboBox.DropDownClosed += (s, e) => Picked();
        comboBox.KeyDown += ComboBox_KeyDown;
        comboBox.Leave += (s, e) => { if (comboBox.DropDownStyle == ComboBoxStyle.DropDown) Confirm(comboBox.Text); };
        comboBox.MouseEnter += (s, e) => MyOnMouseEnter?.Invoke(this);
        comboBox.MouseLeave += (s, e) => MyOnMouseLeave?.Invoke(this);
        MouseEnter += (s, e) => MyOnMouseEnter?.Invoke(this);
        MouseLeave += (s, e) => MyOnMouseLeave?.Invoke(this);
    }

    /// <summary>
    /// Wählt einen Wert der Liste; ist er nicht enthalten, den Anfangswert. silent = ohne OnValueChanged.
    /// </summary>
    public void Select(string text, bool silent)
    {
        // When silent is true, filling stops the SelectedIndexChanged handler from reporting, and
        // lastText is synced afterwards so a later Leave does not report the value.
        filling = silent;
        int i = comboBox.Items.IndexOf(text ?? string.Empty);
        if (i < 0)
            i = comboBox.Items.IndexOf(startText);
        // In a DropDownList an index of -1 clears the selection; an editable box shows startText
        // instead.
        if (i >= 0 || comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            comboBox.SelectedIndex = i;
        else
            comboBox.Text = startText;
        filling = false;
        if (silent)
            lastText = comboBox.Text;
        else
            Confirm(comboBox.Text);
    }

    /// <summary>Schreibschutz aus der Definition.</summary>
    public void ApplyReadOnly()
    {
        comboBox.Enabled = !coll.ITPropertyDisplayDef.ReadOnly;
    }

    private void Picked()
    {
        // Beim Blättern in der offenen Liste erst beim Schließen melden
        if (filling || comboBox.DroppedDown || comboBox.SelectedIndex < 0)
            return;
        Confirm(comboBox.SelectedItem.ToString());
    }

    private void ComboBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter && comboBox.DropDownStyle == ComboBoxStyle.DropDown && !comboBox.DroppedDown)
        {
            e.SuppressKeyPress = true;
            Confirm(comboBox.Text);
        }
    }

    private void Confirm(string text)
    {
        // Repeated commits of the same text, such as a Leave after Enter, raise no event.
        if (filling || text == lastText)
            return;
        lastText = text;
        // Masse wird nur angezeigt, nicht geschrieben
        if (coll.ITPropertyDisplayDef.DataType == DataTypeEnum.MassProperty)
            return;
        OnValueChanged?.Invoke(this, new MyUcComboBoxEventArgs(coll, text));
    }
}
