/*
 * Searches the occurrences of the active assembly for one configured property and selects the
 * matches in Inventor. The constructor fills the property list from Configuration.Import and lays
 * out the controls row by row through Zeile. btnSuchen_Click reads each occurrence's value through
 * ITPropertyCollectionList and tests it with Passt. It then selects the hits and stores them as a
 * three-column table in LetzterAuswahlsatz, whose setter rebinds the grid and lets the next search
 * be narrowed to those occurrence names. The view-representation name and the visible/hidden
 * choice are only read through properties by the caller.
 */
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IPropertyGrid.ITPropertyDef;
using IPropertyGrid.UIAppearance;

namespace IPropertyGrid
{
    /// <summary>
    /// Suchen-Dialog: findet die Exemplare der aktiven Baugruppe, deren Eigenschaft (aus der
    /// Konfiguration) einen Wert hat, und wählt sie in Inventor aus.
    /// </summary>
    public class frmSuchen : Form
    {
        private readonly Inventor.Application _app;
        /// <summary>
        /// Written only through LetzterAuswahlsatz, so the grid and the "last result" check box
        /// always follow it.
        /// </summary>
        private DataTable _letzterAuswahlsatz;

        private readonly ComboBox coboEigenschaft = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox tbWert = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckBox cbInLetztemErgebnis = new CheckBox { Text = "In letztem Ergebnis suchen", AutoSize = true };
        private readonly Button btnSuchen = new Button { Text = "Suchen", AutoSize = true };
        private readonly Button btnAuswahlLöschen = new Button { Text = "Auswahl löschen", AutoSize = true };
        private readonly Button btnSchließen = new Button { Text = "Schließen", AutoSize = true };
        private readonly DataGridView dgvErgebnis = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        /// <summary>
        /// Editable drop-down: a new name can be typed as well as an existing one picked from
        /// VorhandeneDarstellungen.
        /// </summary>
        private readonly ComboBox coboDarstellung = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Dock = DockStyle.Fill };
        private readonly RadioButton rbSichtbar = new RadioButton { Text = "Auswahl sichtbar, Rest ausblenden", AutoSize = true, Checked = true };
        private readonly RadioButton rbAusgeblendet = new RadioButton { Text = "Auswahl ausblenden", AutoSize = true };

        public frmSuchen(Inventor.Application invApp, string configName)
        {
            _app = invApp ?? throw new ArgumentNullException(nameof(invApp));
            Text = "Suchen (" + configName + ")";
            Font = new Font("Segoe UI", 9F);
            BackColor = ControlColors.BackgroundColor;
            ForeColor = ControlColors.NormalTextColor;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(invApp.Left + 100, invApp.Top + 100);
            Size = new Size(520, 520);
            MinimizeBox = false;
            ShowInTaskbar = false;

            // Items are ITPropertyDisplayDef objects; the combo shows their DialogLabelName and
            // btnSuchen_Click reads the selected object back.
            coboEigenschaft.DisplayMember = nameof(ITPropertyDisplayDef.DialogLabelName);
            foreach (var def in Configuration.Import(configName))
                coboEigenschaft.Items.Add(def);
            // With an empty configuration nothing is selected, and btnSuchen_Click then returns
            // without searching.
            if (coboEigenschaft.Items.Count > 0)
                coboEigenschaft.SelectedIndex = 0;

            // Column 0 sizes to its label, column 1 takes the remaining width.
            var tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Zeile(tlp, new Label { Text = "Eigenschaft:", AutoSize = true, Anchor = AnchorStyles.Left }, coboEigenschaft);
            Zeile(tlp, new Label { Text = "Wert (* als Platzhalter):", AutoSize = true, Anchor = AnchorStyles.Left }, tbWert);
            Zeile(tlp, cbInLetztemErgebnis, null);
            var flpButtons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            flpButtons.Controls.AddRange(new Control[] { btnSuchen, btnAuswahlLöschen });
            Zeile(tlp, flpButtons, null);
            // The only filling row, so the result grid absorbs any extra height of the form.
            Zeile(tlp, dgvErgebnis, null, true);
            Zeile(tlp, new Label { Text = "Ansichtsdarstellung aus dem Auswahlsatz erstellen (leer = keine):", AutoSize = true }, null);
            Zeile(tlp, new Label { Text = "Name:", AutoSize = true, Anchor = AnchorStyles.Left }, coboDarstellung);
            var flpOptionen = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            flpOptionen.Controls.AddRange(new Control[] { rbSichtbar, rbAusgeblendet });
            Zeile(tlp, flpOptionen, null);
            Zeile(tlp, btnSchließen, null);
            btnSchließen.Anchor = AnchorStyles.Right;
            Controls.Add(tlp);

            AcceptButton = btnSuchen;
            CancelButton = btnSchließen;
            btnSuchen.Click += btnSuchen_Click;
            btnAuswahlLöschen.Click += btnAuswahlLöschen_Click;
            btnSchließen.Click += (s, e) => Close();
            // The table is still null here, so this disables and unchecks "In letztem Ergebnis
            // suchen".
            AuswahlsatzAnzeigen();
        }

        /// <summary>Eine Zeile ins Layout: ohne zweites Control geht das erste über beide Spalten.</summary>
        private static void Zeile(TableLayoutPanel tlp, Control links, Control rechts, bool füllen = false)
        {
            // One row style per added row; rows that are not filling size to their content.
            tlp.RowStyles.Add(füllen ? new RowStyle(SizeType.Percent, 100) : new RowStyle(SizeType.AutoSize));
            // The post-increment yields the new row's index: the first call uses row 0, the next
            // row 1, and so on.
            int row = tlp.RowCount++;
            tlp.Controls.Add(links, 0, row);
            if (rechts != null)
                tlp.Controls.Add(rechts, 1, row);
            else
                tlp.SetColumnSpan(links, 2);
        }

        /// <summary>Letztes Suchergebnis (Spalten Exemplar, Datei, Wert); null = keine Auswahl.</summary>
        public DataTable LetzterAuswahlsatz
        {
            get => _letzterAuswahlsatz;
            set
            {
                _letzterAuswahlsatz = value;
                AuswahlsatzAnzeigen();
            }
        }

        /// <summary>Die nicht gesperrten Ansichtsdarstellungen der Baugruppe zur Auswahl.</summary>
        public string[] VorhandeneDarstellungen
        {
            set
            {
                coboDarstellung.Items.Clear();
                // A null array empties the list.
                coboDarstellung.Items.AddRange(value ?? new string[0]);
            }
        }

        /// <summary>Name der Ansichtsdarstellung, die aus dem Auswahlsatz erstellt werden soll (leer = keine).</summary>
        public string DarstellungAuswahlsatzErstellen => coboDarstellung.Text.Trim();

        /// <summary>true: die ausgewählten Exemplare sind die sichtbaren, false: die ausgeblendeten.</summary>
        public bool AuswahlsatzSindSichtbare => rbSichtbar.Checked;

        private void AuswahlsatzAnzeigen()
        {
            dgvErgebnis.DataSource = _letzterAuswahlsatz;
            // Searching in the last result only makes sense with at least one row; an empty or
            // null table disables the option.
            cbInLetztemErgebnis.Enabled = _letzterAuswahlsatz != null && _letzterAuswahlsatz.Rows.Count > 0;
            // Unchecking as well keeps a stale check from narrowing the next search once the
            // result was cleared.
            if (!cbInLetztemErgebnis.Enabled)
                cbInLetztemErgebnis.Checked = false;
        }

        private void btnSuchen_Click(object sender, EventArgs e)
        {
            if (!(_app.ActiveDocument is Inventor.AssemblyDocument asmDoc))
            {
                MessageBox.Show(this, "Die Suche ist nur in einer Baugruppe möglich.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!(coboEigenschaft.SelectedItem is ITPropertyDisplayDef def))
                return;

            // Nur die Exemplare des letzten Ergebnisses durchsuchen?
            HashSet<string> letzte = null;
            // Restricts the search to occurrence names from the Exemplar column of the previous
            // result.
            if (cbInLetztemErgebnis.Checked && _letzterAuswahlsatz != null)
                letzte = new HashSet<string>(_letzterAuswahlsatz.Rows.Cast<DataRow>().Select(r => r["Exemplar"] as string));

            // A list with just the chosen definition, so ITPropertyCollectionList builds only that
            // property.
            var defs = new List<ITPropertyDisplayDef> { def };
            var tabelle = new DataTable("Auswahlsatz");
            tabelle.Columns.Add("Exemplar");
            tabelle.Columns.Add("Datei");
            tabelle.Columns.Add("Wert");
            // Collects the matching occurrences for a single SelectMultiple call after the loop.
            var treffer = _app.TransientObjects.CreateObjectCollection();

            // The finally block restores the cursor even if reading a property throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (Inventor.ComponentOccurrence occ in asmDoc.ComponentDefinition.Occurrences)
                {
                    // Suppressed occurrences are never searched.
                    if (occ.Suppressed || (letzte != null && !letzte.Contains(occ.Name)))
                        continue;

                    // Wert über das Modell lesen, damit die Bezeichnung wie im Grid aufgelöst wird.
                    var coll = new ITPropertyCollectionList(occ, defs, false).FirstOrDefault(c => c.ITPropertyDisplayDef == def);
                    // Takes the first value that matches, with null values read as ""; a null
                    // result means no match or no collection for the definition.
                    string wert = coll?.ITProperties.Select(p => p.Value ?? "").FirstOrDefault(v => Passt(v, tbWert.Text));
                    if (wert == null)
                        continue;

                    treffer.Add(occ);
                    // An occurrence whose definition document is not a Document gets an empty file
                    // column; otherwise only the file name without path is stored.
                    string datei = (occ.Definition.Document as Inventor.Document)?.FullFileName;
                    tabelle.Rows.Add(occ.Name, datei == null ? "" : System.IO.Path.GetFileName(datei), wert);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // Treffer in Inventor auswählen.
            asmDoc.SelectSet.Clear();
            // The selection is cleared first, so a search without hits leaves nothing selected.
            if (treffer.Count > 0)
                asmDoc.SelectSet.SelectMultiple(treffer);

            // Goes through the setter so the grid shows the new table and the check box is
            // re-enabled only if there were hits.
            LetzterAuswahlsatz = tabelle;
        }

        /// <summary>Ohne '*' gleicher Text (Groß-/Kleinschreibung egal), mit '*' als Platzhalter.</summary>
        private static bool Passt(string wert, string muster)
        {
            // An empty pattern matches only values that are empty after trimming.
            muster = muster.Trim();
            if (muster.Contains("*"))
                return Regex.IsMatch(wert.Trim(), "^" + Regex.Escape(muster).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            // Both sides are trimmed and compared ordinally, ignoring case: "ABC " equals "abc".
            return string.Equals(wert.Trim(), muster, StringComparison.OrdinalIgnoreCase);
        }

        private void btnAuswahlLöschen_Click(object sender, EventArgs e)
        {
            LetzterAuswahlsatz = null;
            // Without an active document only the result table is cleared.
            _app.ActiveDocument?.SelectSet.Clear();
        }
    }
}
