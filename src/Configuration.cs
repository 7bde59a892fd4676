using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IPropertyGrid.ITPropertyDef;
using IPropertyGrid.UIAppearance;
using ITTranslate2026_Net10;
using MessageBoxAdv = Syncfusion.Windows.Forms.MessageBoxAdv;

namespace IPropertyGrid
{
    /// <summary>
    /// Liest und schreibt die Konfigurationsdatei (ein XML-DataSet, eine DataTable je benannter
    /// Konfiguration) und macht aus einer Konfiguration die Anzeigedefinitionen des Hauptfensters.
    /// </summary>
    public static class Configuration
    {
        // Konfigurationsliste des Hauptfensters (ImportConfigToComboBox → ActivateConfig).
        private static ComboBox mainBox;
        // Konfigurationsliste und Tabelle des Dialogs (XmlImport → XmlExport, GetRowColor).
        private static ComboBox dlgBox;
        private static DataGridView dlgGrid;

        /// <summary>Sprache von Inventor, z.B. "de-DE".</summary>
        public static string Iso { get; set; } = "de-DE";

        /// <summary>Dateiname ohne Endung; die Sicherung heißt CfgFileName + ".alt.xml".</summary>
        public static string CfgFileName => "iPropertyBrowser2026";

        /// <summary>
        /// Konfigurationsdatei des Benutzers (%LocalAppData%\ITiPropertyBrowser). Fehlt sie, wird
        /// beim ersten Start die Vorgabe angelegt.
        /// </summary>
        public static string CfgPathLocalized
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ITiPropertyBrowser", CfgFileName + ".xml");
                if (!File.Exists(path))
                {
                    VorgabeAnlegen(path);
                }
                return path;
            }
        }

        /// <summary>
        /// Spaltenfolge jeder Konfigurationstabelle; der Dialog greift auch über die Position zu.
        /// </summary>
        private static (string Name, Type Typ)[] Spalten() => new (string, Type)[]
        {
            (TR.T("EigenschaftName", 427), typeof(string)),
            (TR.T("Datentyp", 410), typeof(string)),
            (TR.T("NurLesen", 428), typeof(bool)),
            (TR.T("Werte", 412), typeof(string)),
            (TR.T("Fix", 413), typeof(bool)),
            (TR.T("Datei", 16), typeof(bool)),
            (TR.T("Exemplar", 15), typeof(bool)),
            (TR.T("Eindeutig", 414), typeof(bool)),
            ("IstSystem", typeof(bool)),
            ("IPT", typeof(bool)),
            ("IAM", typeof(bool)),
            ("IDWDWG", typeof(bool)),
            ("Farbe", typeof(int)),
        };

        private static void VorgabeAnlegen(string path)
        {
            // Without a config file, a default table is built with the full column set and a plain
            // set of common iProperties.
            var cfgDataSet = new DataSet("iPropertyBrowser2025");
            // * Vorgabe
            var tbl = new DataTable(TR.T("Vorgabe", 426));   // * Default
            cfgDataSet.Tables.Add(tbl);
            Aktualisieren(cfgDataSet);
            int f = Rgb(ControlColors.Standardfarbe);
            // Name, Datentyp, NurLesen, Werte, Fix, Datei, Exemplar, Eindeutig, IstSystem, IPT, IAM, IDWDWG, Farbe
            tbl.Rows.Add("Bauteilnummer", "", false, "", false, true, false, false, true, true, true, true, f);
            tbl.Rows.Add("Beschreibung", "", false, "", false, true, false, false, true, true, true, true, f);
            tbl.Rows.Add("Revisionsnummer", "", false, "", false, true, false, false, true, true, true, true, f);
            tbl.Rows.Add(TR.T("Material", 20), "", false, "", false, true, false, false, true, true, true, false, f);
            tbl.Rows.Add(TR.T("Darstellung", 17), "", false, "", false, true, false, false, true, true, true, false, f);
            tbl.Rows.Add(TR.T("Masse", 18), "", false, "", false, true, false, false, true, true, true, false, f);
            tbl.Rows.Add(TR.T("Dateiname", 25), "", true, "", false, true, false, false, true, true, true, true, f);
            tbl.Rows.Add("Oberfläche", TR.T("Text", 107), false, "roh|lackiert|verzinkt|pulverbeschichtet", false, true, false, false, false, true, true, true, f);
            tbl.Rows.Add("Geprüft", TR.T("Ja oder Nein", 110), false, "", false, true, false, false, false, true, true, true, f);
            tbl.Rows.Add("Liefertermin", TR.T("Datum", 108), false, "", false, true, false, false, false, true, true, true, f);
            tbl.Rows.Add("Position", TR.T("Text", 107), false, "", false, false, true, false, false, true, true, false, f);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            cfgDataSet.WriteXml(path, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Liest die Datei und bringt ältere Tabellen auf die Spaltenfolge von Spalten().
        /// </summary>
        private static DataSet Laden()
        {
            var cfgDataSet = new DataSet();
            cfgDataSet.ReadXml(CfgPathLocalized);
            Aktualisieren(cfgDataSet);
            // A file with a single table is the single-configuration format.
            if (cfgDataSet.Tables.Count == 1)
            {
                var tbl = cfgDataSet.Tables[0];
                // The old fixed table name is shown as the localized default entry. XmlExport
                // writes the same DataSetName back.
                if (tbl.TableName == "iPropertyBrowser2025")
                {
                    tbl.TableName = TR.T("Vorgabe", 426);    // * Default
                    cfgDataSet.DataSetName = "iPropertyBrowser2025";
                }
            }
            return cfgDataSet;
        }

        private static void Aktualisieren(DataSet cfgDataSet)
        {
            var spalten = Spalten();
            // Files written before Fix, IstSystem, IPT, IAM, IDWDWG or Farbe existed get the
            // missing columns, and every column is moved to its position.
            foreach (DataTable table in cfgDataSet.Tables) // Backward compatibility!
            {
                for (int i = 0; i < spalten.Length; i++)
                {
                    var c = table.Columns[spalten[i].Name] ?? table.Columns.Add(spalten[i].Name, spalten[i].Typ);
                    c.SetOrdinal(i);
                }
                // Empty document-type flags default to true, so older entries stay visible for
                // parts, assemblies and drawings.
                foreach (DataRow row in table.Rows)
                {
                    if (row["IPT"] is DBNull) row["IPT"] = true;
                    if (row["IAM"] is DBNull) row["IAM"] = true;
                    if (row["IDWDWG"] is DBNull) row["IDWDWG"] = true;
                    if (row["Farbe"] is DBNull) row["Farbe"] = Rgb(ControlColors.Standardfarbe);
                }
            }
        }

        private static int Rgb(Color c) => c.R << 16 | c.G << 8 | c.B;

        // Both stored kinds, 0xRRGGBB (new rows) and ToArgb (colour picker), give the same
        // opaque colour.
        private static Color Farbe(object wert) => wert is int i ? Color.FromArgb(255, Color.FromArgb(i)) : ControlColors.Standardfarbe;

        /// <summary>
        /// Anzeigedefinitionen der Konfiguration configName (leer, wenn es sie nicht gibt).
        /// </summary>
        public static List<ITPropertyDisplayDef> Import(string configName)
        {
            var list = new List<ITPropertyDisplayDef>();
            var dt = Laden().Tables[configName];
            if (dt is null) return list;
            var typen = new Dictionary<string, DataTypeEnum>
            {
                { TR.T("Text", 107), DataTypeEnum.TextProperty },
                { TR.T("Datum", 108), DataTypeEnum.DateProperty },
                { TR.T("Anzahl", 109), DataTypeEnum.NumProperty },
                { TR.T("Ja oder Nein", 110), DataTypeEnum.BoolProperty },
                { TR.T("Material", 20), DataTypeEnum.MaterialProperty },
                { TR.T("Darstellung", 17), DataTypeEnum.AppearanceProperty },
                { TR.T("Masse", 18), DataTypeEnum.MassProperty },
                { TR.T("Dateiname", 25), DataTypeEnum.FilenameProperty },
                { TR.T("Dateipfad", 26), DataTypeEnum.DirectoryProperty },
                { TR.T("Dateipfad&Name", 27), DataTypeEnum.FullFilenameProperty },
                // Die Web-Adresse aus Inventors Registerkarte Projekt ist ein Link.
                { "WEB-Link", DataTypeEnum.URLProperty },
            };
            foreach (DataRow row in dt.Rows)
            {
                var name = row[0] as string ?? "";
                // Rows taken from the list of available properties have an empty type; the fixed
                // rows (Material, Masse, ...) are then known by their name, the others are text.
                if (!typen.TryGetValue(row[1] as string ?? "", out var typ) && !typen.TryGetValue(name, out typ))
                {
                    typ = DataTypeEnum.TextProperty;
                }
                list.Add(new ITPropertyDisplayDef
                {
                    DialogLabelName = name,
                    DataType = typ,
                    ReadOnly = row[2] is true,
                    DefaultValues = (row[3] as string ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
                    Fix = row[4] is true,
                    // Empty flags count as in the dialog: Datei on, Exemplar and Eindeutig off.
                    FromDocument = row[5] as bool? ?? true,
                    FromOccurrence = row[6] is true,
                    Eindeutig = row[7] is true,
                    IstSystem = row[8] is true,
                    IPT = row[9] is true,
                    IAM = row[10] is true,
                    IDWDWG = row[11] is true,
                    Farbe = Farbe(row[12]),
                });
            }
            return list;
        }

        // The default entry is always item 0. The loop skips the table with that name so it does
        // not appear twice.
        private static void ListeFüllen(ComboBox box, DataSet cfgDataSet)
        {
            box.Items.Clear();
            box.Items.Add(TR.T("Vorgabe", 426)); // * Default
            foreach (DataTable dataTable in cfgDataSet.Tables)
            {
                if (dataTable.TableName != TR.T("Vorgabe", 426))
                    box.Items.Add(dataTable.TableName);
            }
        }

        // The last used configuration is restored only if an entry of that name still exists.
        // Otherwise the default at index 0 is selected. FindStringExact ignores case but, unlike
        // FindString, matches no longer name that merely starts with the stored one.
        private static int GespeicherteKonfig(ComboBox box)
        {
            int i = box.FindStringExact(Properties.Settings.Default.iPropConfig ?? "");
            return i >= 0 ? i : (box.Items.Count > 0 ? 0 : -1);
        }

        /// <summary>Füllt die Konfigurationsliste des Hauptfensters.</summary>
        public static void ImportConfigToComboBox(ComboBox box)
        {
            mainBox = box;
            ListeFüllen(box, Laden());
        }

        /// <summary>
        /// Wählt im Hauptfenster die gespeicherte Konfiguration (sonst die erste) und speichert sie.
        /// </summary>
        public static void ActivateConfig()
        {
            mainBox.SelectedIndex = GespeicherteKonfig(mainBox);
            if (mainBox.SelectedItem != null)
            {
                Properties.Settings.Default.iPropConfig = mainBox.SelectedItem.ToString();
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// lese xml-Datei und trage die Werte in das dataGridView1 ein
        /// </summary>
        public static void XmlImport(ComboBox configBox, DataGridView grid)
        {
            dlgBox = configBox;
            dlgGrid = grid;
            try
            {
                var cfgDataSet = Laden();
                grid.Tag = cfgDataSet;
                ListeFüllen(configBox, cfgDataSet);
                int index = GespeicherteKonfig(configBox);
                // The designer's unbound columns go before binding, so the table's columns keep
                // their positions. Selecting the entry then lets the dialog rebind and format.
                grid.Columns.Clear();
                grid.DataSource = cfgDataSet.Tables[configBox.Items[index].ToString()] ?? cfgDataSet.Tables[0];
                configBox.SelectedIndex = index;
            }
            catch (Exception)
            {
                // * Die Datei {filename} konnte nicht geladen werden!
                MessageBoxAdv.Show(configBox.FindForm(), TR.T("Die Datei {filename} konnte nicht geladen werden!", 429, CfgPathLocalized), configBox.FindForm()?.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>Schreibt das DataSet des Dialogs (mit Sicherung .alt.xml).</summary>
        public static void XmlExport()
        {
            var fullFileNameConfig = CfgPathLocalized;
            var owner = dlgGrid.FindForm();
            var cfgDir = Path.GetDirectoryName(fullFileNameConfig);
            if (cfgDir is not null)
            {
                // The directory is created only when missing. If creation fails, the export
                // stops before touching any file.
                if (!Directory.Exists(cfgDir))
                {
                    try
                    {
                        Directory.CreateDirectory(cfgDir);
                    }
                    catch
                    {
                        MessageBoxAdv.Show(owner,
                            TR.T("Das Konfigurationsverzeichnis {cfgdir} konnte nicht neu angelegt werden. Stellen Sie sicher, dass dieses Verzeichnis erstellt werden kann und wiederholen Sie den Vorgang.", 430, cfgDir), // * Das Konfigurationsverzeichnis {cfgdir} konnte nicht neu angelegt werden. Stellen Sie sicher, dass dieses Verzeichnis erstellt werden kann und wiederholen Sie den Vorgang.
                            owner?.Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }
                try
                {
                    // Before each write, the previous file is copied over a single ".alt.xml"
                    // backup. Only one generation is kept.
                    if (File.Exists(fullFileNameConfig))    // Backup!
                    {
                        var cfgBackup = Path.Combine(cfgDir, CfgFileName + ".alt.xml");
                        File.Copy(fullFileNameConfig, cfgBackup, true);
                    }
                    if (dlgGrid.Tag is DataSet ds)
                    {
                        // A single configuration is always written under the localized default
                        // name and the fixed DataSetName, matching what XmlImport expects on
                        // reload.
                        if (ds.Tables.Count == 1)
                        {
                            ds.Tables[0].TableName = TR.T("Vorgabe", 426);  // * Default
                            ds.DataSetName = "iPropertyBrowser2025";
                        }
                        // WriteSchema stores the column types. Without it, the bool columns
                        // would read back as strings.
                        ds.WriteXml(fullFileNameConfig, XmlWriteMode.WriteSchema);

                        if (dlgBox.SelectedItem != null)
                        {
                            Properties.Settings.Default.iPropConfig = dlgBox.SelectedItem.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxAdv.Show(owner, ex.Message, fullFileNameConfig);
                }
            }
        }

        /// <summary>Farbe der Tabellenzeile rowIndex des Dialogs (Spalte "Farbe").</summary>
        public static Color GetRowColor(int rowIndex)
        {
            // Through the bound row view: deleted DataRows stay in DataTable.Rows, so the table
            // index need not be the grid index.
            return dlgGrid.Rows[rowIndex].DataBoundItem is DataRowView drv ? Farbe(drv.Row["Farbe"]) : ControlColors.Standardfarbe;
        }

        /// <summary>
        /// Farbauswahl an der Bildschirmposition screenPos; null, wenn abgebrochen wurde.
        /// </summary>
        public static Color? ShowColorPicker(Color current, Point screenPos)
        {
            Color? chosen = null;
            using (var frm = new Form { Text = "Farbe", FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.Manual, Location = screenPos,
                ShowInTaskbar = false, KeyPreview = true, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var flp = new FlowLayoutPanel { AutoSize = true, MaximumSize = new Size(8 * 26, 0), Padding = new Padding(2) };
                var palette = new[] { ControlColors.Standardfarbe, Color.White, Color.Silver, Color.Gray, Color.Black, Color.Red, Color.Maroon, Color.Orange, Color.Yellow,
                    Color.Olive, Color.Lime, Color.Green, Color.Aqua, Color.Teal, Color.Blue, Color.Navy, Color.Fuchsia, Color.Purple };
                foreach (var c in palette)
                {
                    var b = new Button { BackColor = c, Size = new Size(22, 22), FlatStyle = FlatStyle.Flat, Margin = new Padding(2) };
                    // The current colour gets a black frame.
                    b.FlatAppearance.BorderColor = c.ToArgb() == current.ToArgb() ? Color.Black : Color.Gray;
                    b.Click += (s, e) => { chosen = ((Control)s).BackColor; frm.Close(); };
                    flp.Controls.Add(b);
                }
                var weitere = new Button { Text = "Weitere Farben…", AutoSize = true };
                weitere.Click += (s, e) =>
                {
                    using (var dlg = new ColorDialog { Color = current, FullOpen = true })
                    {
                        if (dlg.ShowDialog(frm) == DialogResult.OK)
                        {
                            chosen = dlg.Color;
                            frm.Close();
                        }
                    }
                };
                flp.Controls.Add(weitere);
                frm.Controls.Add(flp);
                frm.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) frm.Close(); };
                frm.ShowDialog();
            }
            return chosen;
        }
    }
}
