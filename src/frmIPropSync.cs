/*
 * Copies iProperty values from the model shown in the first drawing view of the active sheet into
 * the drawing. The constructor finds the drawing and the model, then has Vergleichen fill
 * _abweichungen with the properties whose text differs. It builds the list view only when there is
 * a difference or showDialog is set. Each list item carries its Abweichung in Tag, so
 * btnSync_Click can match checked rows back to source, target and target set. With DoAutoSync set,
 * btnSync_Click copies every difference regardless of the check boxes, and AutoSyncSelected
 * reports the check box only after OK.
 */
using System.Drawing;
using System.Windows.Forms;
using IPropertyGrid.UIAppearance;

namespace IPropertyGrid
{
    /// <summary>
    /// Übernimmt die iProperties des Modells der ersten Ansicht in die Zeichnung. Der Konstruktor
    /// vergleicht die Werte und baut nur dann Controls, wenn etwas abweicht (oder der Dialog
    /// ausdrücklich angezeigt werden soll).
    /// </summary>
    public class frmIPropSync : Form
    {
        /// <summary>
        /// Vergleichen walks these sets first and the custom set last. Only the custom set may gain
        /// properties the drawing lacks, because the standard sets are compared only where the
        /// drawing already has the property.
        /// </summary>
        private static readonly string[] StandardSätze = { PropertiesIO.ZUSAMMENFASSUNG, PropertiesIO.DOKUMENTZUSAMMENFASSUNG, PropertiesIO.KONSTRUKTIONSVERFOLGUNG };
        private const string BenutzerSatz = PropertiesIO.BENUTZERDEFINIERT;

        // Beschreiben das Dokument selbst (Datei, Masse, Material ...) und werden nicht übernommen.
        private static readonly HashSet<string> NichtÜbernehmen = new HashSet<string>
        {
            "Creation Time", "Last Saved By", "Document SubType", "Document SubType Name", "Mass", "SurfaceArea", "Volume",
            "Density", "Valid MassProps", "Material", "Material Identifier", "Appearance", "Last Updated With",
            "Part Property Revision Id", "External Property Revision Id", "Proxy Refresh Date", "Template Row",
            "Parameterized Template", "Defer Updates", "Flat Pattern Defer Update", "Sheet Metal Rule", "Weld Material"
        };

        /// <summary>Eine abweichende Eigenschaft: Quelle im Modell, Ziel in der Zeichnung (null = fehlt).</summary>
        private class Abweichung
        {
            public Inventor.Property Quelle;
            public Inventor.Property Ziel;
            /// <summary>
            /// Kept so that btnSync_Click can add a missing custom property to the drawing's set;
            /// for standard sets Ziel is never null.
            /// </summary>
            public Inventor.PropertySet ZielSatz;
        }

        /// <summary>
        /// Filled once by Vergleichen in the constructor; the list view items are built from it in
        /// the same order and point back to it through Tag.
        /// </summary>
        private readonly List<Abweichung> _abweichungen = new List<Abweichung>();
        /// <summary>
        /// When true, btnSync_Click copies every entry and ignores the check boxes, which also
        /// covers a form that built no list items.
        /// </summary>
        private bool _doAutoSync;
        private readonly ListView lvEigenschaften = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, HideSelection = false
        };
        private readonly CheckBox cbAutoSync = new CheckBox
        {
            Text = "Beim Speichern automatisch synchronisieren", AutoSize = true, Checked = Properties.Settings.Default.AutoSync
        };
        public readonly Button btnSync = new Button { Text = "Synchronisieren", AutoSize = true };
        private readonly Button btnAbbrechen = new Button { Text = "Abbrechen", AutoSize = true, DialogResult = DialogResult.Cancel };

        public frmIPropSync(Inventor.Application invApp, bool showDialog, Inventor._Document document)
        {
            // A null document falls back to the active document; anything that is not a drawing
            // leaves drawDoc null, so nothing is compared and the list stays empty.
            var drawDoc = (document ?? invApp.ActiveDocument) as Inventor.DrawingDocument;
            var sheet = drawDoc?.ActiveSheet;
            // Drawing views are indexed from 1 here, so this is the first view; a sheet without
            // views gives no model.
            var modelDoc = sheet != null && sheet.DrawingViews.Count > 0
                ? sheet.DrawingViews[1].ReferencedDocumentDescriptor.ReferencedDocument as Inventor.Document
                : null;
            if (modelDoc != null)
                Vergleichen(modelDoc, drawDoc);

            // Wired before the early return, so the sync handler is attached even on a form that
            // built no controls.
            btnSync.Click += btnSync_Click;
            // Nothing differs and no dialog is wanted: the form keeps no title, size or controls.
            if (_abweichungen.Count == 0 && !showDialog)
                return; // nichts zu tun: keine Controls

            Text = "iProperties synchronisieren";
            Font = new Font("Segoe UI", 9F);
            BackColor = ControlColors.BackgroundColor;
            ForeColor = ControlColors.NormalTextColor;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(invApp.Left + 100, invApp.Top + 100);
            Size = new Size(640, 420);
            MinimizeBox = false;
            ShowInTaskbar = false;

            lvEigenschaften.Columns.Add("Eigenschaft", 180);
            lvEigenschaften.Columns.Add("Modell", 200);
            lvEigenschaften.Columns.Add("Zeichnung", 200);
            foreach (var a in _abweichungen)
            {
                // Rows show the display name or, if that is empty, the internal name, then both
                // values as AlsText renders them; every row starts checked.
                var item = new ListViewItem(new[] { string.IsNullOrEmpty(a.Quelle.DisplayName) ? a.Quelle.Name : a.Quelle.DisplayName, AlsText(a.Quelle.Value), a.Ziel == null ? "(fehlt)" : AlsText(a.Ziel.Value) })
                { Checked = true, Tag = a };
                lvEigenschaften.Items.Add(item);
            }

            var lblInfo = new Label
            {
                Dock = DockStyle.Top, AutoSize = false, Height = 40, Padding = new Padding(4),
                Text = modelDoc == null ? "Kein Modell in der ersten Ansicht gefunden."
                     : _abweichungen.Count == 0 ? "Keine abweichenden iProperties zum Modell " + modelDoc.DisplayName + "."
                     : "Abweichende iProperties des Modells " + modelDoc.DisplayName + ". Die angehakten werden in die Zeichnung übernommen:"
            };
            var flpUnten = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            flpUnten.Controls.AddRange(new Control[] { btnAbbrechen, btnSync, cbAutoSync });
            cbAutoSync.Margin = new Padding(3, 7, 20, 3);

            // Reihenfolge für das Andocken: das Füll-Control zuerst.
            Controls.Add(lvEigenschaften);
            Controls.Add(lblInfo);
            Controls.Add(flpUnten);
            AcceptButton = btnSync;
            CancelButton = btnAbbrechen;
        }

        /// <summary>Beim Speichern: alle Abweichungen ohne Rückfrage übernehmen.</summary>
        public bool DoAutoSync { set => _doAutoSync = value; }

        /// <summary>Wahl "Beim Speichern automatisch synchronisieren" (speichert Form1); nach Abbrechen die bisherige Einstellung.</summary>
        public bool AutoSyncSelected => DialogResult == DialogResult.OK ? cbAutoSync.Checked : Properties.Settings.Default.AutoSync;

        /// <summary>
        /// Sammelt die Eigenschaften der Standard-Sätze und die benutzerdefinierten des Modells, deren
        /// Wert im Modell nicht leer ist und sich von dem der Zeichnung unterscheidet.
        /// </summary>
        private void Vergleichen(Inventor.Document modelDoc, Inventor.DrawingDocument drawDoc)
        {
            foreach (string satzName in StandardSätze.Concat(new[] { BenutzerSatz }))
            {
                Inventor.PropertySet quellSatz = modelDoc.PropertySets[satzName];
                Inventor.PropertySet zielSatz = drawDoc.PropertySets[satzName];
                foreach (Inventor.Property quelle in quellSatz)
                {
                    object wert = quelle.Value;
                    // Skips excluded names, values of any type other than string, DateTime,
                    // double, int or bool, values whose text is empty, and dates in year 1601 or
                    // earlier, which are treated like an empty value.
                    if (NichtÜbernehmen.Contains(quelle.Name) || !(wert is string || wert is DateTime || wert is double || wert is int || wert is bool)
                        || AlsText(wert) == "" || (wert is DateTime dt && dt.Year <= 1601))
                        continue;
                    // Looks the property up by internal name in the drawing's set of the same
                    // name.
                    var ziel = zielSatz.FirstOrDefault(p => p.Name == quelle.Name);
                    // A property missing from a standard set of the drawing is skipped; only
                    // custom ones are reported as missing, to be created later.
                    if (ziel == null && satzName != BenutzerSatz)
                        continue;
                    // Compares text, not typed values: a model value true and a drawing value "Ja"
                    // count as equal, and doubles compare in the current culture's format.
                    if (ziel == null || AlsText(ziel.Value) != AlsText(wert))
                        _abweichungen.Add(new Abweichung { Quelle = quelle, Ziel = ziel, ZielSatz = zielSatz });
                }
            }
        }

        /// <summary>
        /// bool becomes "Ja"/"Nein", null becomes "", and other values go through Convert.ToString
        /// with the current culture.
        /// </summary>
        private static string AlsText(object wert) => wert is bool b ? (b ? "Ja" : "Nein") : Convert.ToString(wert) ?? "";

        private void btnSync_Click(object sender, EventArgs e)
        {
            int anzahl = 0;
            foreach (var a in _abweichungen)
            {
                // Finds the row by reference to the Abweichung; when the form built no list items,
                // item is null and the entry is copied.
                var item = lvEigenschaften.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag == a);
                // Only a row that exists and is unchecked is skipped, and only outside auto sync.
                if (!_doAutoSync && item != null && !item.Checked)
                    continue;
                if (a.Ziel == null)
                    a.ZielSatz.Add(a.Quelle.Value, a.Quelle.Name); // fehlende benutzerdefinierte Eigenschaft anlegen
                else
                    a.Ziel.Value = a.Quelle.Value;
                anzahl++;
            }
            MISC.Logger.WriteLine($"IPropSync: {anzahl} Eigenschaft(en) in die Zeichnung übernommen" + (_doAutoSync ? " (automatisch)" : ""));
            // OK makes AutoSyncSelected return the check box state instead of the stored setting.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
