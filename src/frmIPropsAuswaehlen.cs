/*
 * Lets the user choose and order the iProperties that each named configuration shows, and edits a
 * set of persisted settings. The configurations are DataTables in a DataSet kept in
 * dataGridView1.Tag. coboiPropKonfig_SelectedIndexChanged picks one, upgrades its columns, binds
 * it to the grid and then calls VerfügbareAuflisten, which lists every known property not already
 * in the grid. btnHinzu_Click and btnEntfernen_Click move properties between that list and the
 * bound table, carrying the IstSystem flag and the value list in ListViewItem tags; many handlers
 * address table rows by grid row index, so grid sorting stays off. Most check boxes save their
 * setting at once, FormClosing saves the rest plus window position and size, and only OK exports
 * the configurations and the parts-list choice. The window is borderless, so WndProc and the
 * header mouse handlers provide resizing and dragging.
 */
using System;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using CommonTools;
using System.Runtime.InteropServices;
using ITTranslate2026_Net10;
using IPropertyGrid.MISC;
using IPropertyGrid.UIAppearance;
using LicenceApiClient;
using MessageBoxAdv = Syncfusion.Windows.Forms.MessageBoxAdv;

namespace IPropertyGrid
{
    public partial class frmIPropsAuswählen : System.Windows.Forms.Form
    {
        /// <summary>
        /// Inventor session from the caller; used for the command lookup and fallback position in
        /// the Load handler and for the login user name at licence checkout.
        /// </summary>
        private Inventor.Application _app;
        /// <summary>
        /// Version text shown in label5 and the window title, and passed on to
        /// UpdateManager.CheckForUpdate.
        /// </summary>
        private string _version;

        /// <summary>
        /// Builds the controls, takes the path of the localized configuration file and replaces the
        /// designer texts with TR.T lookups; the data work happens later in the Load handler.
        /// </summary>
        public frmIPropsAuswählen(Inventor.Application app, string version)
        {
            // A null session is rejected before InitializeComponent runs.
            if (app is null) { throw new System.ArgumentNullException(nameof(app)); }
            _version = version;
            InitializeComponent();
            // When the file is missing, fullFileNameConfig keeps its empty default, so label5 ends
            // in empty brackets [].
            if (File.Exists(Configuration.CfgPathLocalized))
            {
                fullFileNameConfig = Configuration.CfgPathLocalized;
            }
            else
            { Close(); }
            // Starts as OK; btnLizenz_Click replaces it with No when the licence check fails.
            DialogResult = DialogResult.OK;
            _app = app;
            // With version V and path P this reads Version: V [P]; the window title at the end of
            // the constructor reuses it.
            label5.Text = $"Version: {_version} [{fullFileNameConfig}]";

            // Texts set from here on replace the designer defaults; each TR.T call takes the
            // German source text and a numeric id.
            btnAbbrechen.Text = TR.T("Abbrechen", 104);      // * Cancel
            btnOK.Text = TR.T("OK", 103);                    // * OK
            label1.Text = TR.T("Verfügbare Eigenschaften", 401); // * Available properties
            btnIPropNeu.Text = TR.T("Neue benutzerdef. Eigenschaft", 402); // * New user-defined property
            btnLöschen.Text = TR.T("Löschen", 403);          // * Delete
            label2.Text = TR.T("Anzuzeigende Eigenschaften", 404); // * Properties to display
            btnHinzu.Text = TR.T("Hinzufügen ->", 405);      // * Add ->
            btnEntfernen.Text = TR.T("<- Entfernen", 406);   // * <- Remove
            btnNachUnten.Text = TR.T("Nach unten", 407);     // * Move down
            btnNachOben.Text = TR.T("Nach oben", 408);       // * Move up
            EigenschaftName.HeaderText = TR.T("Eigenschaft Name", 409); // * Property name
            Datentyp.HeaderText = TR.T("Datentyp", 410);     // * Data type
            NurLesen.HeaderText = TR.T("NurLesen", 411);     // * Read only
            Werte.HeaderText = TR.T("Werte", 412);          // * Values
            Fix.HeaderText = TR.T("Fix", 413);               // * Fix
            Datei.HeaderText = TR.T("Datei", 16);           // * File
            Exemplar.HeaderText = TR.T("Exemplar", 15);     // * Instance
            Eindeutig.HeaderText = TR.T("Eindeutig", 414);   // * Unique
            cbAngeforderteEingabenAnzeigen.Text = TR.T("Bei Zeichnung \"angeforderte Eingaben\" anzeigen.", 415); // * Show 'required inputs' when drawing.
            dataGridViewTextBoxColumn1.HeaderText = TR.T("Eigenschaft Name", 409); // * Property name
            dataGridViewTextBoxColumn2.HeaderText = TR.T("Datentyp", 410);    // * Data type
            cbBibliotheksordnerEdit.Text = TR.T("iProperties von Dateien in Bibliotheksordnern hinzufügen/bearbeiten", 416); // * Add/edit iProperties from files in library folders
            labelHeader.Text = TR.T("iProperty-Browser Eigenschaften auswählen ", 417); // * iProperty-Browser select properties 
            lblCalsaTorLink.Text = "www.calsator.example";
            cbResetAppearance.Text = TR.T("Bei Änderung des Materials auch die Darstellung zurücksetzen (Überschreibungen entfernen).", 418); // * When changing the material, also reset the appearance (remove overrides).
            label8.Text = TR.T("Name der neuen Konfiguration", 419); // * Name of the new configuration
            toolTip1.SetToolTip(btnXlsxImport, TR.T("Konfigurationen aus xlsx importieren", 420)); // * Import configurations from xlsx
            toolTip1.SetToolTip(btnXlsxExport, TR.T("Alle Konfigurationen in eine xlsx exportieren.", 421)); // * Export all configurations into one xlsx.
            toolTip1.SetToolTip(btnKonfigLösch, TR.T("Aktive Konfiguration löschen", 422)); // * Delete active configuration
            toolTip1.SetToolTip(btnKonfigHinzu, TR.T("Neue Konfiguration erstellen.\r\nDie aktuelle Konfiguration \r\nwird als Vorlage verwendet.", 423)); // * Create new config. The current configuration is used as the template.
            toolTip1.SetToolTip(coboiPropKonfig, TR.T("Konfiguration", 13)); // * Configuration
            columnHeaderName.Text = TR.T("Eigenschaft Name", 409); // * Property name
            columnHeaderTyp.Text = TR.T("Datentyp", 410);    // * Data type
            lblMasseanzeigeInDerBaugruppe.Text = TR.T("Die Masseanzeige in der Baugruppe ist anfangs immer", 436); // * Mass display in assembly is initially always ...
            rbMasseInBgImmerAn.Text = TR.T("An", 437);       // * On
            rbMasseInBgImmerAus.Text = TR.T("Aus", 438);     // * Off
            rbMasseInBgWieZuvor.Text = TR.T("wie zuvor (letzten Zustand speichern)", 439); // * As before (save last state)

            // The title joins header and label5 without a space, e.g. header H and label5 L give
            // H(L); with FormBorderStyle None it is not drawn on the form itself.
            this.Text = labelHeader.Text + "(" + label5.Text + ")";
        }

        /// <summary>
        /// Loads the configurations and the available list, restores the saved settings into their
        /// controls, then wires the header events and places the window.
        /// </summary>
        private void frmIPropsAuswählen_Load(object sender, EventArgs e)
        {
            cbMitEingabetasteWeiter.Checked = true;
            // Runs before VerfügbareAuflisten, which hides list entries whose names already appear
            // in the grid, so the list is built against whatever rows this import leaves in the
            // grid.
            Configuration.XmlImport(coboiPropKonfig, dataGridView1);

            VerfügbareAuflisten();

            // Columns 5 to 7 (Datei, Exemplar, Eindeutig) are read-only in the grid, so one click
            // toggles once: dataGridView1_CellClick toggles them, Eindeutig only after the Exemplar check.
            dataGridView1.Columns[5].ReadOnly = true;
            dataGridView1.Columns[6].ReadOnly = true;
            dataGridView1.Columns[7].ReadOnly = true;
            // Column 8 holds the IstSystem flag, bookkeeping for btnHinzu_Click and
            // btnEntfernen_Click that the user does not see.
            dataGridView1.Columns[8].Visible = false;

            // When a stored value differs from the designer default, assigning Checked fires the
            // CheckedChanged handler, which saves the same value straight back.
            cbAngeforderteEingabenAnzeigen.Checked = Properties.Settings.Default.AngeforderteEingabenAnzeigen;
            cbBibliotheksordnerEdit.Checked = Properties.Settings.Default.BibliotheksordnerEdit;
            cbResetAppearance.Checked = Properties.Settings.Default.ResetAppearance;

            // Stored codes are 1 for An, 2 for Aus and 3 for wie zuvor, the same mapping
            // FormClosing writes back.
            rbMasseInBgImmerAn.Checked = Properties.Settings.Default.MasseeigenschaftenInBG == 1;
            rbMasseInBgImmerAus.Checked = Properties.Settings.Default.MasseeigenschaftenInBG == 2;
            rbMasseInBgWieZuvor.Checked = Properties.Settings.Default.MasseeigenschaftenInBG == 3;
            // Any other stored value, e.g. 0, leaves all three unchecked and falls back to Aus.
            if (!rbMasseInBgImmerAn.Checked && !rbMasseInBgImmerAus.Checked && !rbMasseInBgWieZuvor.Checked)
            {
                rbMasseInBgImmerAus.Checked = true;
            }

            // NumericUpDown throws if the stored value lies outside its range, here 0 to 200, and
            // 0 to 10000 for the file count two lines below; a changed value also fires
            // ValueChanged, which saves it again.
            nudMaxExemplare.Value = Properties.Settings.Default.MaxExemplare;
            cbMasseberechnungWarnen.Checked = Properties.Settings.Default.BeiMasseberechnungWarnen;
            nudMasseberechnungWarnenDateien.Value = Properties.Settings.Default.BeiMasseberechnungWarnenDateien;
            cbAutoCheckForUpdates.Checked = Properties.Settings.Default.AutoCheckForUpdates;

            // Nothing is selected yet, so these buttons stay off until the list selection handler
            // or a grid click enables them.
            btnLöschen.Enabled = false;
            btnEntfernen.Enabled = false;
            btnHinzu.Enabled = false;

            // The CalsaTor parts list can be chosen only if its command is registered in Inventor.
            // Otherwise the setting is forced to false and the option is disabled.
            if (_app.CommandManager.ControlDefinitions.Cast<Inventor.ControlDefinition>().Any(cd => cd.InternalName == "IT2025_STUCKLISTE"))
            {
                rbInventorStuckl.Checked = !Properties.Settings.Default.CalsaTorStuecklVerwenden;
                rbCalsaTorStuckl.Checked = Properties.Settings.Default.CalsaTorStuecklVerwenden;
            }
            else
            {
                // The setting changes in memory only; it reaches disk with the next Save call,
                // e.g. in FormClosing.
                Properties.Settings.Default.CalsaTorStuecklVerwenden = false;
                rbInventorStuckl.Checked = true;
                rbCalsaTorStuckl.Enabled = false;
            }

            AutoScaleMode = AutoScaleMode.Dpi;

            // The header panel and its title label share the drag handlers, so pressing on either
            // one moves the borderless form.
            panelHeader.MouseDown += panelHeader_MouseDown;
            panelHeader.MouseMove += panelHeader_MouseMove;
            panelHeader.MouseUp += panelHeader_MouseUp;

            labelHeader.MouseDown += panelHeader_MouseDown;
            labelHeader.MouseMove += panelHeader_MouseMove;
            labelHeader.MouseUp += panelHeader_MouseUp;

            btnFormClose.MouseEnter += btnFormClose_MouseEnter;
            btnFormClose.MouseLeave += btnFormClose_MouseLeave;
            btnFormClose.Click += btnFormClose_Click;

            btnFormMinimize.MouseEnter += btnFormMinimize_MouseEnter;
            btnFormMinimize.MouseLeave += btnFormMinimize_MouseLeave;
            btnFormMinimize.Click += btnFormMinimize_Click;

            lblCalsaTorLink.Click += lblCalsaTorLink_Click;

            // The docked panels cover everything except this 4-pixel padding, so the form itself
            // receives WM_NCHITTEST only there; the blue BackColor shows as a frame, and the strip
            // lies inside the 5-pixel band that WndProc reports as resize edges.
            Padding = new Padding(4);
            this.BackColor = Color.FromArgb(8, 82, 161);

            // The saved position counts only if its top-left point lies in the working area of
            // some screen; e.g. a position on a monitor that is no longer attached fails the test,
            // and the form opens 100 pixels right of and below the Inventor window's corner.
            Point loc = Properties.Settings.Default.LetztePos;
            bool isInside = false;

            foreach (Screen s in Screen.AllScreens)
            {
                if (s.WorkingArea.Contains(loc))
                {
                    isInside = true;
                    break;
                }
            }
            if (!isInside)
            {
                if (_app is not null)
                {
                    loc = new Point(_app.Left + 100, _app.Top + 100);
                }
            }

            Location = loc;
            // The size is restored without a check; MinimumSize 856 × 507 still stops the form
            // from getting smaller.
            Size = Properties.Settings.Default.LetzteSize;
        }

        /// <summary>
        /// Zeigt alle Eigenschaften der Dialogbox "Eigenschaften" (Status, Projekt, Übersicht).
        /// Plus Zusatzeigenschaften.
        /// </summary>
        private void VerfügbareAuflisten()
        {
            // Clear also drops user-defined entries that btnEntfernen_Click put back, since none
            // of the three tabs lists them; the list is rebuilt on each configuration change.
            listviewVerfügbare.Items.Clear();
            foreach (PropertiesIO.DialogLabelToInternalName d in PropertiesIO.TabÜbersicht)
            {

                var item = new ListViewItem
                {
                    Text = d.DialogLabel
                };
                // The empty second sub-item is the type column; btnHinzu_Click treats an empty
                // type as a system property and sets Datei, so e.g. Masse goes over with Datei
                // checked.
                item.SubItems.Add("");
                listviewVerfügbare.Items.Add(item);
            }
            foreach (PropertiesIO.DialogLabelToInternalName d in PropertiesIO.TabProjekt)
            {
                var item = new ListViewItem
                {
                    Text = d.DialogLabel
                };
                item.SubItems.Add("");
                listviewVerfügbare.Items.Add(item);
            }
            foreach (PropertiesIO.DialogLabelToInternalName d in PropertiesIO.TabStatus)
            {
                var item = new ListViewItem
                {
                    Text = d.DialogLabel
                };
                item.SubItems.Add("");
                listviewVerfügbare.Items.Add(item);
            }
            // Six extra entries follow the three tabs; DataGridView1Formatieren and btnHinzu_Click
            // test for these same TR.T texts, so a renamed text has to change in all three places.
            var itMat = new ListViewItem(TR.T("Material", 20));   // * Material
            itMat.SubItems.Add("");
            listviewVerfügbare.Items.Add(itMat);
            var itDarstellung = new ListViewItem(TR.T("Darstellung", 17));   // * Appearance
            itDarstellung.SubItems.Add("");
            listviewVerfügbare.Items.Add(itDarstellung);
            var itMasse = new ListViewItem(TR.T("Masse", 18));   // * Mass
            itMasse.SubItems.Add("");
            listviewVerfügbare.Items.Add(itMasse);
            var itFN = new ListViewItem(TR.T("Dateiname", 25));     // * Filename
            itFN.SubItems.Add("");
            listviewVerfügbare.Items.Add(itFN);
            var itFPF = new ListViewItem(TR.T("Dateipfad", 26));    // * Filepath
            itFPF.SubItems.Add("");
            listviewVerfügbare.Items.Add(itFPF);
            var itFNPF = new ListViewItem(TR.T("Dateipfad&Name", 27)); // * Filepath&Name
            itFNPF.SubItems.Add("");
            listviewVerfügbare.Items.Add(itFNPF);
            // Available entries are matched against the grid by visible name text. A copy of the
            // items is walked, since Remove changes the collection.
            foreach (ListViewItem lvi in listviewVerfügbare.Items.Cast<ListViewItem>().ToList())
            {
                foreach (DataGridViewRow r in dataGridView1.Rows)
                {
                    // A row with no name compares as an empty string, so it matches only an entry
                    // whose text is empty.
                    var v = r.Cells[0].Value != null ? (string)r.Cells[0].Value : "";
                    if (v == lvi.Text)
                    {
                        lvi.Remove();
                    }
                }
            }
        }

        // * Rahmenlose Form in der Größe ändern
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // base.WndProc has already set the default answer, and it is replaced only near the
            // edges. The cursor arrives in LParam, X in the low and Y in the high 16 bits; the
            // short casts keep the sign, e.g. 0x0014FFF6 gives X = -10, Y = 20.
            if (m.Msg == WM_NCHITTEST)
            {
                // Bestimme die Position des Mauszeigers relativ zur Form
                // Die Koordinaten sind vorzeichenbehaftet (Monitore links von oder über dem Hauptmonitor).
                Point screenPoint = new Point((short)((long)m.LParam & 0xFFFF), (short)((long)m.LParam >> 16 & 0xFFFF));
                Point clientPoint = PointToClient(screenPoint);

                // Definiere die Größe der Ränder (hier 5 Pixel breit)
                const int resizeBorder = 5;

                // Corners are tested inside the side branches, so they win over plain edges; e.g.
                // with ClientSize 998 × 591, the point (996, 2) gives HTTOPRIGHT and (996, 300)
                // gives HTRIGHT.
                if (clientPoint.X <= resizeBorder)
                {
                    if (clientPoint.Y <= resizeBorder)
                        m.Result = (IntPtr)HTTOPLEFT;
                    else if (clientPoint.Y >= ClientSize.Height - resizeBorder)
                        m.Result = (IntPtr)HTBOTTOMLEFT;
                    else
                        m.Result = (IntPtr)HTLEFT;
                }
                else if (clientPoint.X >= ClientSize.Width - resizeBorder)
                {
                    if (clientPoint.Y <= resizeBorder)
                        m.Result = (IntPtr)HTTOPRIGHT;
                    else if (clientPoint.Y >= ClientSize.Height - resizeBorder)
                        m.Result = (IntPtr)HTBOTTOMRIGHT;
                    else
                        m.Result = (IntPtr)HTRIGHT;
                }
                else if (clientPoint.Y <= resizeBorder)
                {
                    m.Result = (IntPtr)HTTOP;
                }
                else if (clientPoint.Y >= ClientSize.Height - resizeBorder)
                {
                    m.Result = (IntPtr)HTBOTTOM;
                }
            }
        }

        /// <summary>
        /// Records the press point in the coordinates of the control that was pressed; MouseMove
        /// keeps that point under the cursor.
        /// </summary>
        private void panelHeader_MouseDown(object? 
            sender, 
            MouseEventArgs e)
        {
            mouseDown = true;
            lastLocation = e.Location;
        }

        private void panelHeader_MouseMove(object? 
            sender, 
            MouseEventArgs e)
        {
            if (mouseDown)
            {
                // Event coordinates are relative to the control, which moves with the form, so
                // each event adds only the new offset; e.g. a press at (50, 10) and a move event
                // at (60, 12) shift the form 10 right and 2 down.
                Location = new Point(
                (Location.X - lastLocation.X) + e.X,
                (Location.Y - lastLocation.Y) + e.Y);
                // Update paints the invalidated areas at once, so the form's content keeps pace
                // with the drag.
                Update();
            }
        }

        private void panelHeader_MouseUp(object? 
            sender, 
            MouseEventArgs e)
        {
            mouseDown = false;
        }

        private void btnFormMinimize_MouseEnter(object? 
            sender, 
            EventArgs e)
        {
            btnFormMinimize.BackColor = SystemColors.GradientActiveCaption;
            btnFormMinimize.ForeColor = Color.DarkRed;
        }

        private void btnFormMinimize_MouseLeave(object? 
            sender, 
            EventArgs e)
        {
            btnFormMinimize.BackColor = SystemColors.Control;
            btnFormMinimize.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Minimizing goes through WindowState because the borderless form has no system caption
        /// buttons.
        /// </summary>
        private void btnFormMinimize_Click(object? sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void btnFormClose_MouseEnter(object? sender, EventArgs e)
        {
            btnFormClose.ForeColor = Color.White;
            btnFormClose.BackColor = Color.DarkRed;
        }

        private void btnFormClose_MouseLeave(object? sender, EventArgs e)
        {
            btnFormClose.ForeColor = SystemColors.ControlText;
            btnFormClose.BackColor = SystemColors.Control;
        }

        private void btnFormClose_Click(object? sender, EventArgs e)
        {
            // Close raises FormClosing, which saves the display settings and window placement on
            // this path too.
            Close();
        }

        private void lblCalsaTorLink_Click(object? sender, EventArgs e)
        {
            string url = @"https://calsator.example/dokumentation/ipropertybrowser/";
            // Ohne Shell, die die Seite öffnet, bleibt der Dialog offen; der Fehler geht ins Protokoll.
            try
            {
                Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
            }
            catch (Win32Exception ex)
            {
                Logger.WriteLine($"lblCalsaTorLink_Click: {url} nicht geöffnet: {ex.Message}");
            }
        }

        /// <summary>
        /// Asks for a new user-defined property and appends it to the bound table. The defaults are
        /// editable, with no value list, Datei checked, Exemplar and Eindeutig off, IstSystem false
        /// and the three file-type flags on.
        /// </summary>
        private void btnIPropNeu_Click(object? sender, EventArgs e)
        {
            var frm = new frmBenDefIpropDefinieren();
            if (frm.ShowInputDialog() == DialogResult.OK)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // The test ignores case, so a new name differing only in case from a shown row
                    // is rejected; entries in the available list are not checked.
                    if (((string)row.Cells[0].Value).ToUpper() == frm.InputText.ToUpper())
                    {
                        MessageBoxAdv.Show(this,
                        TR.T("Es gibt bereits ein iProperty mit dem Namen \"{frm}\".", 425, frm.InputText),    // * There is already an iProperty with the name \"{frm}\".
                        Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                        return;
                    }
                }
                // Thirteen values in table column order; the comments on the assignments below
                // name each column.
                object[] s = new object[13];
                s[0] = frm.InputText;
                // Any type other than text, date or double is shown as Ja oder Nein, and
                // dataGridView1_CellClick opens no value list for that type.
                if (frm.iPropWertTyp == typeof(string))     // Text?
                {
                    s[1] = TR.T("Text", 107);   // * Text
                }
                else if (frm.iPropWertTyp == typeof(System.DateTime)) // Datum?
                {
                    s[1] = TR.T("Datum", 108);  // * Date
                }
                else if (frm.iPropWertTyp == typeof(double))       // Zahl?
                {
                    s[1] = TR.T("Anzahl", 109); // * Number
                }
                else
                {
                    s[1] = TR.T("Ja oder Nein", 110); // * Yes or no
                }
                s[2] = false;   // NurLesen
                s[3] = "";      // Werte
                s[4] = false;   // Fix
                s[5] = true;    // Datei
                s[6] = false;   // Exemplar
                s[7] = false;   // Eindeutig
                s[8] = false;   // IstSystem
                s[9] = true;    // IPT
                s[10] = true;   // IAM
                s[11] = true;   // IDWDWG
                System.Drawing.Color cKat = ControlColors.Standardfarbe;
                // The colour is packed as 0xRRGGBB without alpha; e.g. R 200, G 100, B 50 give
                // 200·65536 + 100·256 + 50 = 13132850. The colour picker path in
                // dataGridView1_CellClick stores Color.ToArgb instead, which includes the alpha
                // byte.
                s[12] = (cKat.R << 16) | (cKat.G << 8) | (cKat.B);
                ((DataTable)dataGridView1.DataSource).Rows.Add(s);
            }
        }

        /// <summary>
        /// Only this path exports the configurations and stores the parts-list choice; Cancel and
        /// the header close button skip both but still pass through FormClosing.
        /// </summary>
        private void btnOK_Click(object? sender, EventArgs e)
        {
            try
            {
                // An export exception is swallowed, so the settings below are still saved and the
                // dialog still closes.
                Configuration.XmlExport();
            }
            catch { }
            // CalsaTor is saved only if that option is enabled, so a disabled option always stores
            // false.
            Properties.Settings.Default.CalsaTorStuecklVerwenden = rbCalsaTorStuckl.Enabled && rbCalsaTorStuckl.Checked;
            Properties.Settings.Default.Save();
            Close();
        }

        private void btnAbbrechen_Click(object? sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Path of the configuration file, set in the constructor; here it is used only for the
        /// version label.
        /// </summary>
        private string fullFileNameConfig = "";

        /// <summary>
        /// Applies the column layout and per-row defaults after a table is bound. Cells are reached
        /// by translated column names, so the table's column names must equal those TR.T texts or
        /// the indexer throws.
        /// </summary>
        private void DataGridView1Formatieren()
        {
            // Spalte 0
            dataGridView1.Columns[0].Frozen = true;
            // Columns 1, 2 and 4 to 12 get their measured header width plus 9 pixels and column 0
            // plus 18; e.g. a header 62 pixels wide gives 71, or 80 for column 0.
            const int spaltenabstand = 9;
            // * Eigenschaft Name
            dataGridView1.Columns[0].HeaderText = TR.T("Eigenschaft Name", 409);
            dataGridView1.Columns[0].ReadOnly = true;
            dataGridView1.Columns[0].Width = TextRenderer.MeasureText(dataGridView1.Columns[0].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + 2 * spaltenabstand;
            // Spalte 1
            // * Datentyp
            dataGridView1.Columns[1].HeaderText = TR.T("Datentyp", 410);
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView1.Columns[1].Width = TextRenderer.MeasureText(dataGridView1.Columns[1].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 2
            // * NurLesen
            dataGridView1.Columns[2].HeaderText = TR.T("NurLesen", 428);
            dataGridView1.Columns[2].Width = TextRenderer.MeasureText(dataGridView1.Columns[2].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 3
            // * Werte
            dataGridView1.Columns[3].HeaderText = TR.T("Werte", 412);
            // Werte takes whatever width the other columns leave.
            dataGridView1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Spalte 4
            // * Fix
            dataGridView1.Columns[4].HeaderText = TR.T("Fix", 413);
            dataGridView1.Columns[4].Width = TextRenderer.MeasureText(dataGridView1.Columns[4].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 5
            // * Datei
            dataGridView1.Columns[5].HeaderText = TR.T("Datei", 16);
            dataGridView1.Columns[5].Width = TextRenderer.MeasureText(dataGridView1.Columns[5].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 6
            // * Exemplar
            dataGridView1.Columns[6].HeaderText = TR.T("Exemplar", 15);
            dataGridView1.Columns[6].Width = TextRenderer.MeasureText(dataGridView1.Columns[6].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 7
            // * Eindeutig
            dataGridView1.Columns[7].HeaderText = TR.T("Eindeutig", 414);
            dataGridView1.Columns[7].Width = TextRenderer.MeasureText(dataGridView1.Columns[7].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 8
            dataGridView1.Columns[8].Visible = false;
            // Spalte 9
            dataGridView1.Columns[9].Width = TextRenderer.MeasureText(dataGridView1.Columns[9].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 10
            dataGridView1.Columns[10].Width = TextRenderer.MeasureText(dataGridView1.Columns[10].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 11
            dataGridView1.Columns[11].Width = TextRenderer.MeasureText(dataGridView1.Columns[11].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;
            // Spalte 12
            dataGridView1.Columns[12].Width = TextRenderer.MeasureText(dataGridView1.Columns[12].HeaderText, dataGridView1.ColumnHeadersDefaultCellStyle.Font).Width + spaltenabstand;

            // Sorting would reorder grid rows relative to the DataTable, while
            // dataGridView1_CellClick, btnEntfernen_Click and the move buttons index table rows by
            // grid row position.
            foreach (DataGridViewColumn spalte in dataGridView1.Columns)
            {     // Sortieren nach benutzern soll nicht möglich sein!
                spalte.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                var v = r.Cells[0].Value != null ? (string)r.Cells[0].Value : "";

                if (v == TR.T("Dateiname", 25) || // * Filename
                    v == TR.T("Dateipfad", 26) || // * Filepath
                    v == TR.T("Dateipfad&Name", 27) // * Filepath&Name
                    )
                {
                    // The file name and path rows get NurLesen checked and locked, and their Werte
                    // cell is locked too, so no value list can be entered for them.
                    r.Cells[TR.T("NurLesen", 428)].Value = true; // * NurLesen
                    r.Cells[TR.T("NurLesen", 428)].ReadOnly = true; // * NurLesen
                    r.Cells[TR.T("Werte", 412)].ReadOnly = true; // * Werte
                }
                // Empty flags get defaults (Datei true, Exemplar and Eindeutig false); values
                // already set are kept.
                if (r.Cells[TR.T("Datei", 16)].Value is System.DBNull) r.Cells[TR.T("Datei", 16)].Value = true; // * Datei
                if (r.Cells[TR.T("Exemplar", 15)].Value is System.DBNull) r.Cells[TR.T("Exemplar", 15)].Value = false; // * Exemplar
                if (r.Cells[TR.T("Eindeutig", 414)].Value is System.DBNull) r.Cells[TR.T("Eindeutig", 414)].Value = false; // * Eindeutig
                if (v == TR.T("Material", 20) || // * Material
                    v == TR.T("Darstellung", 17) || // * Darstellung
                    v == TR.T("Masse", 18) // * Masse
                    )
                {
                    r.Cells[TR.T("Werte", 412)].ReadOnly = true; // * Werte
                }
                if (v == TR.T("Darstellung", 17)) // * Darstellung
                {
                    // Darstellung is kept from being a file or instance property: both flags are
                    // forced off and locked. ReadOnly belongs to the grid row, so the move buttons
                    // repeat this for the new row.
                    r.Cells[TR.T("Datei", 16)].Value = false; // * Datei
                    r.Cells[TR.T("Datei", 16)].ReadOnly = true; // * Datei
                    r.Cells[TR.T("Exemplar", 15)].Value = false; // * Exemplar
                    r.Cells[TR.T("Exemplar", 15)].ReadOnly = true; // * Exemplar
                }
            }
        }

        private void btnLöschen_Click(object? sender, EventArgs e)
        {
            // Only user-defined items can be deleted: btnEntfernen_Click marks them with IstSystem
            // false in the Tag. The system entries of VerfügbareAuflisten have no Tag.
            if (listviewVerfügbare.SelectedItems.Count > 0 && listviewVerfügbare.SelectedItems[0].Tag is false)
            {
                // Removes the entry from the available list only; its row already left the
                // configuration table in btnEntfernen_Click.
                listviewVerfügbare.SelectedItems[0].Remove();
            }
        }

        private void listviewVerfügbare_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (listviewVerfügbare.SelectedItems.Count == 1)
            {
                // This uses the same test as btnLöschen_Click, so the button state matches what a
                // click would do.
                if (listviewVerfügbare.SelectedItems[0].Tag is false)
                {
                    btnLöschen.Enabled = true;
                }
                else
                {
                    btnLöschen.Enabled = false;
                }
                // Hinzufügen needs exactly one selection, the same count btnHinzu_Click tests.
                btnHinzu.Enabled = true;
            }
            else
            {
                // With no selection btnLöschen keeps its last state; the Count test in
                // btnLöschen_Click then makes a click do nothing.
                btnHinzu.Enabled = false;
            }
        }

        /// <summary>
        /// Draws the colour cells itself; the column is found by the name Farbe, so on a table
        /// without that column every cell paints normally.
        /// </summary>
        private void dataGridView1_CellPainting(object? sender,
        DataGridViewCellPaintingEventArgs e)
        {
            // Header cells, with row or column index -1, keep the default painting.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            var colKat = dataGridView1.Columns["Farbe"];
            if (colKat == null || e.ColumnIndex != colKat.Index) return;

            // The grid paints only the border.
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);

            // The colour comes from Configuration.GetRowColor by row index, the same call
            // dataGridView1_CellClick uses to seed the picker.
            var col = Configuration.GetRowColor(e.RowIndex);

            // The fill is inset by one pixel so the border painted above stays visible.
            var r = Rectangle.Inflate(e.CellBounds, -1, -1);
            using (var b = new SolidBrush(col))
                e.Graphics.FillRectangle(b, r);

            // A small triangle hints at the colour picker.
            DrawDropdownHint(e.Graphics, e.CellBounds, col);

            // Selected rows get a highlight with alpha 60 of 255 over the colour, so the colour
            // still shows through.
            if ((e.State & DataGridViewElementStates.Selected) != 0)
            {
                using (var sel = new SolidBrush(System.Drawing.Color.FromArgb(60, System.Drawing.SystemColors.Highlight)))
                    e.Graphics.FillRectangle(sel, r);
            }

            // Handled stops the grid from drawing its own button content over the swatch.
            e.Handled = true;
        }

        /// <summary>
        /// Draws an 8-pixel triangle pointing down, 4 pixels inside the cell's bottom-right corner,
        /// black on light fills and white on dark ones.
        /// </summary>
        private static void DrawDropdownHint(Graphics g, System.Drawing.Rectangle bounds, System.Drawing.Color fill)
        {
            // Contrast-friendly triangle (bottom-right corner)
            var lum = (0.2126 * fill.R + 0.7152 * fill.G + 0.0722 * fill.B) / 255.0;
            // The weights are the Rec. 709 luma coefficients; e.g. yellow (255, 255, 0) gives 0.93
            // and a black mark, while the blue (8, 82, 161) gives 0.28 and a white one.
            var markCol = lum > 0.5 ? System.Drawing.Color.Black : System.Drawing.Color.White;

            int s = 8;
            // Example: bounds with Right 100 and Bottom 30 give x 88 and y 18, so the points are
            // (88, 18), (96, 18) and (92, 26).
            int x = bounds.Right - s - 4;
            int y = bounds.Bottom - s - 4;

            var pts = new System.Drawing.Point[]
            {
                new System.Drawing.Point(x,     y),
                new System.Drawing.Point(x + s, y),
                new System.Drawing.Point(x + s / 2, y + s)
            };

            // Alpha 140 keeps the mark partly transparent over the fill.
            using (var b = new SolidBrush(System.Drawing.Color.FromArgb(140, markCol)))
                g.FillPolygon(b, pts);
        }

        /// <summary>
        /// Handles clicks on data rows: edits the value list, toggles the read-only flag columns 5
        /// to 7 and opens the colour picker for column 12. Value changes go through the DataTable
        /// row at the clicked index.
        /// </summary>
        private void dataGridView1_CellClick(object? sender, DataGridViewCellEventArgs e)
        {
            // Taken at entry and passed to Configuration.ShowColorPicker with the current colour.
            System.Drawing.Point mousePosClick = Cursor.Position;
            if (e.RowIndex > -1)
            {
                // A click on any data row enables Entfernen; a header click disables it again in
                // the else branch.
                btnEntfernen.Enabled = true;
                var dt = (DataTable)dataGridView1.DataSource;
                if (e.ColumnIndex == 3) // Werte
                {
                    bool schreibSchutz = false;
                    // A NurLesen cell holding DBNull counts as writable.
                    if (dt.Rows[e.RowIndex][TR.T("NurLesen", 428)] is bool)  // * NurLesen
                    {
                        schreibSchutz = (bool)dt.Rows[e.RowIndex][TR.T("NurLesen", 428)]; // * NurLesen
                    }
                    // Yes/no properties get no value list; every other writable type opens the
                    // list editor.
                    if (!schreibSchutz && (string)dt.Rows[e.RowIndex][TR.T("Datentyp", 410)] != TR.T("Ja oder Nein", 110)) // * Datentyp, * Ja oder Nein
                    {
                        var oListEdit = new frmAuswahlliste();
                        var SList = "";
                        if (dt.Rows[e.RowIndex][e.ColumnIndex] is string)
                        {
                            SList = (string)dt.Rows[e.RowIndex][e.ColumnIndex];
                        }
                        // The list is stored separated by | and edited one entry per line; e.g.
                        // A|B|C becomes three lines and is joined back with | after editing.
                        SList = SList.Replace("|", "\r\n");
                        oListEdit.Show(ref SList);
                        SList = SList.Replace("\r\n", "|");
                        // The result is written back even when unchanged; an empty editor stores
                        // an empty string.
                        dt.Rows[e.RowIndex][e.ColumnIndex] = SList;
                    }
                    // For yes/no rows, the Werte cell of the grid row with the same name is
                    // locked, so nothing can be typed there either.
                    if ((string)dt.Rows[e.RowIndex][TR.T("Datentyp", 410)] == TR.T("Ja oder Nein", 110)) // * Datentyp, * Ja oder Nein
                    {
                        foreach (DataGridViewRow row in dataGridView1.Rows)
                        {
                            if ((string)row.Cells[0].Value == (string)dt.Rows[e.RowIndex][0])
                            {
                                row.Cells[TR.T("Werte", 412)].ReadOnly = true; // * Werte
                            }
                        }
                    }
                }
                else if (e.ColumnIndex == 5)
                {
                    // Darstellung's Datei cell ignores clicks.
                    if ((string)dt.Rows[e.RowIndex][0] == TR.T("Darstellung", 17)) // * Darstellung
                    {
                        return;
                    }
                    // DBNull counts as unchecked, so the first click on an empty Datei cell sets
                    // it.
                    bool b;
                    if (!(dt.Rows[e.RowIndex][5] is System.DBNull))
                    {
                        b = (bool)dt.Rows[e.RowIndex][5];
                    }
                    else
                    {
                        b = false;
                    }
                    dt.Rows[e.RowIndex][5] = !b; // * Datei
                }
                else if (e.ColumnIndex == 6)    // Exemplar
                {
                    var sEntry = (string)dt.Rows[e.RowIndex][0];
                    // Darstellung's Exemplar cell ignores clicks.
                    if (sEntry == TR.T("Darstellung", 17)) // * Darstellung
                    {
                        return;
                    }
                    bool b;
                    if (!(dt.Rows[e.RowIndex][6] is System.DBNull))
                    {
                        b = (bool)dt.Rows[e.RowIndex][6];
                    }
                    else
                    {
                        b = false;
                    }
                    dt.Rows[e.RowIndex][6] = !b;
                    // An instance-only property (Exemplar on, Datei off) gets column 11 cleared,
                    // the IDWDWG flag in the order btnIPropNeu_Click fills.
                    if (!(bool)dt.Rows[e.RowIndex][5] && (bool)dt.Rows[e.RowIndex][6])
                    {
                        dt.Rows[e.RowIndex][11] = false;
                    }
                }
                else if (e.ColumnIndex == 7)    // Eindeutig
                {
                    bool bExemplar = false;
                    if (!(dt.Rows[e.RowIndex][6] is System.DBNull))
                    {
                        bExemplar = (bool)dt.Rows[e.RowIndex][6];
                    }
                    bool bEindeutig = false;
                    if (!(dt.Rows[e.RowIndex][7] is System.DBNull))
                    {
                        bEindeutig = (bool)dt.Rows[e.RowIndex][7];
                    }
                    // Eindeutig can only be toggled while Exemplar is checked; clearing Exemplar
                    // later leaves Eindeutig as it is.
                    if (!bExemplar)
                    {
                        string sMessage = TR.T("Nur Exemplareigenschaften können Eindeutig sein. Bitte zuerst Haken in Spalte Exemplar setzen.", 435);  // * Nur Exemplareigenschaften können Eindeutig sein. Bitte zuerst Haken in Spalte Exemplar setzen.
                        MessageBox.Show(this, sMessage, Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        dt.Rows[e.RowIndex][7] = !bEindeutig;
                    }
                }
                else if (e.ColumnIndex == 12 /* Katalog */)
                {
                    // Column 12 is the colour column; the current colour is the picker's start
                    // value.
                    System.Drawing.Color current = Configuration.GetRowColor(e.RowIndex);

                    var chosen = Configuration.ShowColorPicker(current, mousePosClick);
                    if (chosen == null)
                        return; // user cancelled


                    // The colour is stored in the row's Farbe column as Color.ToArgb, which
                    // includes alpha; e.g. opaque red is 0xFFFF0000, or -65536 as an int.
                    if (dataGridView1.Rows[e.RowIndex].DataBoundItem is System.Data.DataRowView drv)
                    {
                        drv.Row["Farbe"] = chosen.Value.ToArgb();
                    }
                    // InvalidateCell makes dataGridView1_CellPainting redraw the swatch with the
                    // new colour.
                    dataGridView1.InvalidateCell(e.ColumnIndex, e.RowIndex);
                }
                // Refresh redraws the whole grid, so toggled check boxes show their new table
                // values.
                dataGridView1.Refresh();
            }
            else
            {
                btnEntfernen.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the one selected available entry into the table of the current configuration and
        /// rebinds the grid to that table.
        /// </summary>
        private void btnHinzu_Click(object? sender, EventArgs e)
        {
            try
            {
                if (listviewVerfügbare.SelectedItems.Count == 1)
                {
                    var selItem = listviewVerfügbare.SelectedItems[0];
                    string eigName = selItem.Text;
                    string eigTyp = selItem.SubItems[1].Text;
                    // The value list travels in the type sub-item's Tag, set by
                    // btnEntfernen_Click, so a property that is removed and added again keeps its
                    // list; entries built by VerfügbareAuflisten have no Tag.
                    string? eigWert = selItem.SubItems[1].Tag as string;
                    object[] s = new object[13];
                    s[0] = eigName;
                    s[1] = eigTyp;
                    s[2] = false;
                    if (!string.IsNullOrWhiteSpace(eigWert))
                    {
                        s[3] = eigWert; // In Liste festgelegt
                    }
                    else
                    {
                        s[3] = "";  // Manuell festlegen
                    }
                    s[4] = false;
                    // Datei is checked only for an empty type, which VerfügbareAuflisten gives its
                    // entries; a user property added again with type Text starts with Datei off.
                    s[5] = eigTyp.Length == 0;
                    s[6] = false;
                    s[7] = false;
                    // Entries moved over from the available list are flagged as system properties,
                    // except user-defined ones that btnEntfernen_Click marked with IstSystem false.
                    s[8] = selItem.Tag is not false;
                    s[9] = true;
                    s[10] = true;
                    s[11] = true;
                    Color c = ControlColors.Standardfarbe;
                    // Same 0xRRGGBB packing as btnIPropNeu_Click.
                    s[12] = c.R << 16 | c.G << 8 | c.B;
                    // The table is chosen by the combo text from the DataSet kept in the grid's
                    // Tag.
                    var QuellDataSet = dataGridView1.Tag as DataSet;
                    if (QuellDataSet is not null && coboiPropKonfig.SelectedItem is not null)
                    {
                        var dt = QuellDataSet.Tables[coboiPropKonfig.SelectedItem.ToString()];
                        if (dt is not null)
                        {
                            // The primary key on the name column, set in
                            // coboiPropKonfig_SelectedIndexChanged, makes a duplicate name throw
                            // ConstraintException here, which the catch below reports.
                            dt.Rows.Add(s);
                            // eigName is tested as a substring of the joined names, so any part of
                            // them, such as Datei, matches as well as the full names; these rows
                            // get Datei on, Exemplar and Eindeutig off, and all three locked.
                            if ((TR.T("Darstellung", 17) + TR.T("Material", 20) + TR.T("Dateiname", 25)  // * Darstellung, * Material, * Dateiname
                                + TR.T("Dateipfad", 26) + TR.T("Dateipfad&Name", 27) + TR.T("Schreibschutz (Dateisystem)", 29)).Contains(eigName))   // * Dateipfad, * Dateipfad&Name, * Schreibschutz (Dateisystem)
                            {
                                // The new row is the last grid row because Rows.Add appends and
                                // sorting is off.
                                var row = dataGridView1.Rows[dataGridView1.RowCount - 1];
                                row.Cells[TR.T("Datei", 16)].Value = true;
                                row.Cells[TR.T("Datei", 16)].ReadOnly = true;
                                row.Cells[TR.T("Exemplar", 15)].Value = false;
                                row.Cells[TR.T("Exemplar", 15)].ReadOnly = true;
                                row.Cells[TR.T("Eindeutig", 414)].Value = false;
                                row.Cells[TR.T("Eindeutig", 414)].ReadOnly = true;
                            }
                            selItem.Remove();
                            dataGridView1.DataSource = dt;
                            // IstSystem is hidden by name after the DataSource assignment.
                            dataGridView1.Columns["IstSystem"].Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // When Rows.Add throws, e.g. on a duplicate name, selItem.Remove has not run yet,
                // so the entry stays in the list.
                MessageBoxAdv.Show(ex.GetType().ToString() + "\r\n" + ex.Message, TR.T("Eigenschaften hinzufügen", 431));  // * Eigenschaften hinzufügen
            }
        }

        /// <summary>
        /// Moves the selected grid row back to the available list, keeping its IstSystem flag and
        /// value list in tags so btnHinzu_Click can restore them.
        /// </summary>
        private void btnEntfernen_Click(object? sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {
                // The grid row index is used as the table index, which holds while sorting is off
                // and removed rows leave the table.
                var dr = ((DataTable)dataGridView1.DataSource).Rows[dataGridView1.SelectedRows[0].Index];
                // Tag gets IstSystem as a boxed bool, or DBNull; only a boxed false makes
                // btnLöschen_Click treat the entry as user-defined.
                var lvi = new ListViewItem((string)dr[0]) { Tag = dr["IstSystem"] };
                // The type goes into the visible sub-item, and the Werte list goes into that
                // sub-item's Tag.
                lvi.SubItems.Add((string)dr[1]).Tag = dr[TR.T("Werte", 412)]; // * Werte
                listviewVerfügbare.Items.Add(lvi);
                // Remove takes loaded rows out of the table too (Delete would keep them as
                // deleted), so table row i stays grid row i for the index uses here and in CellClick.
                dr.Table.Rows.Remove(dr);
            }
        }

        /// <summary>
        /// Double-clicking adds the entry the same way as the button, with the same one-selection
        /// test.
        /// </summary>
        private void listviewVerfügbare_DoubleClick(object? sender, EventArgs e)
        {
            btnHinzu.PerformClick();
        }

        /// <summary>
        /// Only a double-click in the name column removes the row, so double-clicks on other
        /// columns do not remove it.
        /// </summary>
        private void dataGridView1_CellContentDoubleClick(object? sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                btnEntfernen.PerformClick();
            }
        }

        /// <summary>
        /// Moves the selected row down one place by removing its DataRow and inserting a copy one
        /// index later; the bound grid follows the table.
        /// </summary>
        private void btnNachUnten_Click(object? sender, EventArgs e)
        {
            try
            {
                // With no selection, SelectedCells[0] throws and the empty catch turns the click
                // into a no-op.
                var eigName = (string)dataGridView1.SelectedCells[0].OwningRow.Cells[0].Value;
                int anzZeilen = dataGridView1.Rows.Count;
                var rowIndex = dataGridView1.SelectedCells[0].OwningRow.Index;
                if (rowIndex == anzZeilen - 1)
                {
                    // Letzte Zeile kann nicht weiter runter verschoben werden
                    return;
                }
                var dt = (DataTable)dataGridView1.DataSource;
                var rows = dt.Rows;
                var row = rows[rowIndex];
                var rowItemArray = row.ItemArray;
                if (rowItemArray == null) { return; }

                // The values are copied into a new row before insertion; e.g. rows A, B, C with B
                // selected (index 1): B is removed and its copy is inserted at 2, giving A, C, B.
                rows.Remove(row);
                var rowNew = dt.NewRow();
                rowNew.ItemArray = rowItemArray;
                rows.InsertAt(rowNew, rowIndex + 1);

                // Selektion verlorengegangen durch Lösch-/Einfüge-Aktion! -> wiederherstellen
                int columnIndex = dataGridView1.SelectedCells[0].OwningColumn.Index;
                // columnIndex was read while the old selection still existed; ClearSelection drops
                // it before the moved row is selected in the same column.
                dataGridView1.ClearSelection();
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex + 1].Cells[columnIndex];
                dataGridView1.Rows[rowIndex + 1].Selected = true;

                // The reinserted row is a new grid row without the earlier cell settings, so
                // Darstellung's locked flags are set again.
                if (eigName == TR.T("Darstellung", 17)) // * Darstellung
                {
                    dataGridView1.Rows[rowIndex + 1].Cells[TR.T("Datei", 16)].Value = false; // * Datei
                    dataGridView1.Rows[rowIndex + 1].Cells[TR.T("Datei", 16)].ReadOnly = true; // * Datei
                    dataGridView1.Rows[rowIndex + 1].Cells[TR.T("Exemplar", 15)].Value = false; // * Exemplar
                    dataGridView1.Rows[rowIndex + 1].Cells[TR.T("Exemplar", 15)].ReadOnly = true; // * Exemplar
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Mirror of btnNachUnten_Click: the copy goes to index - 1, and a row at index 0 stays
        /// where it is.
        /// </summary>
        private void btnNachOben_Click(object? sender, EventArgs e)
        {
            try
            {
                var eigName = (string)dataGridView1.SelectedCells[0].OwningRow.Cells[0].Value;
                var rowIndex = dataGridView1.SelectedCells[0].OwningRow.Index;
                if (rowIndex == 0)
                {
                    // Erste Zeile kann nicht weiter hoch verschoben werden
                    return;
                }
                var dt = (DataTable)dataGridView1.DataSource;
                var rows = dt.Rows;
                var row = rows[rowIndex];
                var rowItemArray = row.ItemArray;
                if (rowItemArray == null) { return; }

                rows.Remove(row);
                var rowNew = dt.NewRow();
                rowNew.ItemArray = rowItemArray;
                // Example: rows A, B, C with C selected (index 2) become A, C, B.
                rows.InsertAt(rowNew, rowIndex - 1);

                // Selektion verlorengegangen durch Lösch-/Einfüge-Aktion! -> wiederherstellen
                int columnIndex = dataGridView1.SelectedCells[0].OwningColumn.Index;
                dataGridView1.ClearSelection();
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex - 1].Cells[columnIndex];
                dataGridView1.Rows[rowIndex - 1].Selected = true;

                if (eigName == TR.T("Darstellung", 17)) // * Darstellung
                {
                    dataGridView1.Rows[rowIndex - 1].Cells[TR.T("Datei", 16)].Value = false; // * Datei
                    dataGridView1.Rows[rowIndex - 1].Cells[TR.T("Datei", 16)].ReadOnly = true; // * Datei
                    dataGridView1.Rows[rowIndex - 1].Cells[TR.T("Exemplar", 15)].Value = false; // * Exemplar
                    dataGridView1.Rows[rowIndex - 1].Cells[TR.T("Exemplar", 15)].ReadOnly = true; // * Exemplar
                }

            }
            catch
            { }
        }

        /// <summary>
        /// Direction for MoveListViewItems; Up is 0 and Down is 1.
        /// </summary>
        public enum Direction : int
        {
            Up,
            Down
        }

        /// <summary>
        /// Moves system.windows.forms.listviewitems up or down
        /// </summary>
        /// <param name="listView">listView to move listViewItems in</param>
        /// <param name="direction">the direction to move the items</param>
        public static void MoveListViewItems(ListView listView, Direction direction)
        {
            var movingItems = new List<ListViewItem>();
            foreach (ListViewItem item in listView.SelectedItems)
            {
                movingItems.Add(item);
            }
            MoveListViewItems(listView, movingItems, direction);
        }

        /// <summary>
        /// Moves system.windows.forms.listviewitems up or down
        /// </summary>
        /// <param name="listView">listView to move listViewItems in</param>
        /// <param name="listViewItems">collection of listViewItems to move</param>
        /// <param name="direction">the direction to move the items</param>        
        public static void MoveListViewItems(ListView listView, IEnumerable<ListViewItem> listViewItems, Direction direction)
        {
            // Works on its own copy of the given items, so removing and inserting does not disturb
            // the sequence being walked.
            var movingItems = new List<ListViewItem>(listViewItems);
            if (direction == Direction.Down)
            {
                // Moving down walks from last to first, so no item jumps over one that still has
                // to move; e.g. items at 2 and 3 of five: 3 goes to 4, then 2 goes to 3.
                for (int i = movingItems.Count - 1; i >= 0; i--)
                {
                    var item = movingItems[i];
                    var ndx = item.Index;
                    listView.Items.Remove(item);
                    // The last item wraps: once it is removed, ndx equals the new Count, so it is
                    // inserted at 0.
                    listView.Items.Insert(ndx == listView.Items.Count ? 0 : ndx + 1, item);
                }
            }
            else
            {
                foreach (var item in movingItems)
                {
                    var ndx = item.Index;
                    listView.Items.Remove(item);
                    // The first item wraps to the end: ndx 0 inserts it at Count after removal.
                    listView.Items.Insert(ndx == 0 ? listView.Items.Count : ndx - 1, item);
                }
            }
        }

        /// <summary>
        /// Saves at once, so the choice holds even when the dialog is cancelled.
        /// </summary>
        private void cbAngeforderteEingabenAnzeigen_CheckedChanged(object? sender, EventArgs e)
        {
            Properties.Settings.Default.AngeforderteEingabenAnzeigen = cbAngeforderteEingabenAnzeigen.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saved at once like the other check boxes, independent of OK or Cancel.
        /// </summary>
        private void cbBibliotheksordnerEdit_CheckedChanged(object? sender, EventArgs e)
        {
            Properties.Settings.Default.BibliotheksordnerEdit = cbBibliotheksordnerEdit.Checked;
            Properties.Settings.Default.Save();
        }

        private void frmIPropsAuswählen_HelpButtonClicked(object? sender, CancelEventArgs e)
        {
            var sWww = "https://www.calsator.example/dokuwiki/doku.php?id=calsator:ipropbrowser:start";
            Process.Start(new ProcessStartInfo { FileName = sWww, UseShellExecute = true });
            // Cancel stops the form from switching into its question-mark help mode after the page
            // opens.
            e.Cancel = true;
        }

        /// <summary>
        /// The Win32 hit-test message and its HT result codes used by WndProc; the values are set
        /// by the Windows API.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;
        /// <summary>
        /// True between MouseDown and MouseUp on the header; lastLocation holds the press point in
        /// the pressed control's coordinates.
        /// </summary>
        private bool mouseDown;
        private System.Drawing.Point lastLocation;

        /// <summary>
        /// F1 opens the same page as the help button.
        /// </summary>
        private void frmIPropsAuswählen_HelpRequested(object? sender, HelpEventArgs hlpevent)
        {
            var sWww = "https://www.calsator.example/dokuwiki/doku.php?id=calsator:ipropbrowser:start";
            Process.Start(new ProcessStartInfo { FileName = sWww, UseShellExecute = true });
        }

        /// <summary>
        /// Runs on each Close, whether from OK, Abbrechen or the header X, and saves the mass
        /// display mode, the warning settings and the window placement, so these persist after a
        /// cancel; the configuration tables are exported only in btnOK_Click.
        /// </summary>
        private void frmIPropsAuswählen_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // The Load handler makes sure one button is checked, so one of 1, 2 or 3 is written.
            if (rbMasseInBgImmerAn.Checked)
            {
                Properties.Settings.Default.MasseeigenschaftenInBG = 1;
            }
            else if (rbMasseInBgImmerAus.Checked)
            {
                Properties.Settings.Default.MasseeigenschaftenInBG = 2;
            }
            else if (rbMasseInBgWieZuvor.Checked)
            {
                Properties.Settings.Default.MasseeigenschaftenInBG = 3;
            }
            Properties.Settings.Default.BeiMasseberechnungWarnen = cbMasseberechnungWarnen.Checked;
            // The decimal becomes an int without loss, since the control shows no decimal places.
            Properties.Settings.Default.BeiMasseberechnungWarnenDateien = (int)nudMasseberechnungWarnenDateien.Value;
            Properties.Settings.Default.AutoCheckForUpdates = cbAutoCheckForUpdates.Checked;
            Properties.Settings.Default.LetztePos = this.Location;
            Properties.Settings.Default.LetzteSize = this.Size;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Fires during Load too when the stored value differs from the designer default of 50, and
        /// saves the same value again.
        /// </summary>
        private void nudMaxExemplare_ValueChanged(object? sender, EventArgs e)
        {
            Properties.Settings.Default.MaxExemplare = (int)nudMaxExemplare.Value;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saved at once, so it holds even when the dialog is cancelled.
        /// </summary>
        private void cbResetAppearance_CheckedChanged(object? sender, EventArgs e)
        {
            Properties.Settings.Default.ResetAppearance = cbResetAppearance.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saves the chosen name, upgrades that table's columns, binds it and fills empty IstSystem
        /// flags, then reformats the grid and rebuilds the available list.
        /// </summary>
        private void coboiPropKonfig_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (coboiPropKonfig.SelectedItem != null)
            {
                Properties.Settings.Default.iPropConfig = coboiPropKonfig.SelectedItem.ToString();
                Properties.Settings.Default.Save();
            }

            var QuellDataSet = dataGridView1.Tag as DataSet;
            if (QuellDataSet is not null && coboiPropKonfig.SelectedItem is not null)
            {
                var dt = QuellDataSet.Tables[coboiPropKonfig.SelectedItem.ToString()];
                if (dt is not null)
                {
                    // Tables are widened step by step: a 7-column table gets Fix at position 4 and
                    // then, in the same pass, IstSystem at the end, 9 columns in all.
                    if (dt.Columns.Count == 7)  // 24.11.2023
                    {
                        var c = dt.Columns.Add(TR.T("Fix", 413), typeof(bool));  // * Fix
                        c.SetOrdinal(4);
                    }
                    if (dt.Columns.Count == 8)
                    {
                        dt.Columns.Add("IstSystem", typeof(bool));
                    }
                    // Names in column 0 must already be unique; from here on, adding a duplicate
                    // name throws ConstraintException.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
                    // The grid shows the selected table even when it has no rows.
                    dataGridView1.DataSource = dt;
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            if (dt.Columns.Contains("IstSystem"))
                            {
                                // Only empty flags are filled, so a stored true or false is kept.
                                if (row["IstSystem"] is DBNull)
                                {
                                    var propName = (string)row[TR.T("EigenschaftName", 427)];
                                    // A non-empty answer from either PropertiesIO lookup marks the
                                    // row as a system property; any other name counts as
                                    // user-defined.
                                    if (!string.IsNullOrEmpty(PropertiesIO.GetDialogLabelFromInternalName(propName, out _)) ||
                                            !string.IsNullOrEmpty(PropertiesIO.GetInternalIpropName(propName)))
                                    {
                                        row["IstSystem"] = true;    // System-Eigenschaft anstatt benutzer-definiert.
                                    }
                                    else
                                    {
                                        row["IstSystem"] = false;    // Benutzer-definierte Eigenschaft.
                                    }
                                }
                            }
                        }
                    }
                    // Formatting runs even when the table has no rows.
                    DataGridView1Formatieren();
                }
            }
            // Runs even when no table is bound, so the available list matches the grid currently
            // shown.
            VerfügbareAuflisten();
        }

        /// <summary>
        /// Shows the name panel; the table itself is created in btnNeueKonfigÜbernehmen_Click.
        /// </summary>
        private void btnKonfigHinzu_Click(object? sender, EventArgs e)
        {
            panelKonfigNeu.Visible = true;
        }

        private void lblNeueKonfigAbbruch_Click(object? sender, EventArgs e)
        {
            panelKonfigNeu.Visible = false;
        }

        private void btnNeueKonfigÜbernehmen_Click(object? sender, EventArgs e)
        {
            // Blank or whitespace names are ignored and leave the panel open.
            if (!string.IsNullOrWhiteSpace(tbNeueKonfig.Text))
            {
                if (!coboiPropKonfig.Items.Contains(tbNeueKonfig.Text))
                {
                    coboiPropKonfig.Items.Add(tbNeueKonfig.Text);
                    var QuellDataSet = dataGridView1.Tag as DataSet;
                    if (QuellDataSet is not null && coboiPropKonfig.SelectedItem is not null)
                    {
                        // The template is still the selected entry, because Items.Add does not
                        // change the selection; Copy takes both schema and rows.
                        var sVorlageName = coboiPropKonfig.SelectedItem.ToString();
                        var srcTable = QuellDataSet.Tables[sVorlageName];
                        if (srcTable is not null)
                        {
                            var dt = srcTable.Copy();
                            dt.TableName = tbNeueKonfig.Text;
                            QuellDataSet.Tables.Add(dt);
                        }
                    }
                }
                // Selecting the name fires coboiPropKonfig_SelectedIndexChanged, which saves it as
                // the current configuration and binds its table; an existing name is only
                // selected.
                coboiPropKonfig.SelectedItem = tbNeueKonfig.Text;
                panelKonfigNeu.Visible = false;
            }
        }

        private void btnKonfigLösch_Click(object? sender, EventArgs e)
        {
            var QuellDataSet = dataGridView1.Tag as DataSet;
            if (QuellDataSet is not null && coboiPropKonfig.SelectedItem is not null)
            {
                // Index 0 is protected; the message names that entry Vorgabe.
                if (coboiPropKonfig.SelectedIndex == 0)
                {
                    System.Windows.Forms.MessageBox.Show(this,
                        TR.T("Der Listeneintrag \"Vorgabe\" kann nicht gelöscht werden!", 432), // * Der Listeneintrag "Vorgabe" kann nicht gelöscht werden!
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                var sName = coboiPropKonfig.SelectedItem.ToString();
                if (sName is not null)
                {
                    // sName was read before the removal, since removing the selected item clears
                    // the selection.
                    coboiPropKonfig.Items.Remove(coboiPropKonfig.SelectedItem);
                    QuellDataSet.Tables.Remove(sName);
                    // Selecting index 0 fires coboiPropKonfig_SelectedIndexChanged, which binds
                    // the default table and rebuilds the available list.
                    coboiPropKonfig.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Enter accepts the name through the button's click handler; Escape hides the panel
        /// without creating anything.
        /// </summary>
        private void tbNeueKonfig_KeyUp(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnNeueKonfigÜbernehmen.PerformClick();
            }
            if (e.KeyCode == Keys.Escape)
            {
                panelKonfigNeu.Visible = false;
            }
        }

        private void btnXlsxExport_Click(object? sender, EventArgs e)
        {
        }

        private void btnXlsxImport_Click(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks out a licence for this machine and the Inventor login user; on failure the dialog
        /// closes with DialogResult.No, which differs from both OK and Cancel.
        /// </summary>
        private void btnLizenz_Click(object? sender, EventArgs e)
        {
            string sBenutzer;
            if (!CheckLicense.CheckOut(this, "iPropertyBrowser2026", System.Environment.MachineName, _app.LoginUserName, true, out sBenutzer))
            {
                this.DialogResult = DialogResult.No;
                this.Close();
                return;
            }
        }

        private void btnCheckForUpdates_Click(object? sender, EventArgs e)
        {
            // Reachability is checked first: the ping reply, with quotes removed, has to parse as
            // a date, otherwise the no-connection message is shown.
            WebApiClient.Initialize("api/floatinglicence", "api.calsator.example", "443");
            // GetResult blocks the UI thread until the ping completes.
            var sReturn = WebApiClient.Ping().GetAwaiter().GetResult().Replace("\"", "");
            if (DateTime.TryParse(sReturn, out _))
            {
                var sMessage = TR.T("Für \"iProperty-Browser 2026\" ist ein Update verfügbar. Jetzt herunterladen?", 1037);    // * Für "iProperty-Browser 2026" ist ein Update verfügbar. Jetzt herunterladen?
                var sTooltip = TR.T("Verfügbares Update für CalsaTor iProperty-Browser 2026 herunterladen.", 1036);
                UpdateManager.CheckForUpdate(null, "iPropertyBrowser2026", _version, sMessage, sTooltip, out string sNewVersion, out bool isNoNewUpdateFound);
                // UpdateManager reports through isNoNewUpdateFound, and only that case shows a
                // message here.
                if (isNoNewUpdateFound)
                {
                    MessageBox.Show(this, TR.T("Keine neues Update gefunden. Ihre Software ist aktuell.", 1035), "CalsaTor Update", MessageBoxButtons.OK, MessageBoxIcon.Information);  // * Keine neues Update gefunden. Ihre Software ist aktuell.
                }
            }
            else
            {
                MessageBox.Show(this, TR.T("Ein Update ist wegen fehlender Internet-Verbindung nicht möglich.", 1038), "CalsaTor Update", MessageBoxButtons.OK, MessageBoxIcon.Information);  // * Ein Update ist wegen fehlender Internet-Verbindung nicht möglich.
            }
        }

        private void rbMasseInBgImmerAus_CheckedChanged(object? sender, EventArgs e)
        { }
    }
}
