/*
 * Drives the main window through Host and the configuration dialog frmIPropsAuswählen, and checks
 * the configuration file, the settings, the grid's flag columns, the row colours and the themes.
 * In each dialog test, Host.WhenShown registers the dialog steps first, and then the button click
 * opens the dialog. The handlers are raised by name or through the protected mouse methods, so
 * each one runs as it would for a user. All tests share Configuration.CfgPathLocalized and
 * Settings.Default, so the tests that change them put them back in finally blocks.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using IPropertyGrid.UIAppearance;
using Settings = IPropertyGrid.Properties.Settings;

namespace IPropertyGrid.Tests;

/// <summary>Configuration, settings and colours (issue 6).</summary>
public class ConfigTests
{
    [Fact]
    public void Konfigurationsdialog_legt_an_entfernt_und_das_Hauptfenster_zeigt_die_Aenderung()
    {
        // The steps sit in a helper so that its `using var` host is disposed before the finally
        // block deletes the file and resets the settings.
        try { KonfigurationAnlegenUndEntfernen(); }
        finally
        {
            // Die nächsten Tests beginnen wieder mit der Vorgabe.
            File.Delete(Configuration.CfgPathLocalized);
            // These are the two settings the helper changes: it switches to "Kurz" and sets
            // MaxExemplare to 77.
            Settings.Default.iPropConfig = "Vorgabe";
            Settings.Default.MaxExemplare = 50;
            Settings.Default.Save();
        }
    }

    private static void KonfigurationAnlegenUndEntfernen()
    {
        using var h = new Host("Welle.ipt").Show();
        Host.WhenShown<frmIPropsAuswählen>(dlg =>
        {
            // Ohne Shell, die die Hilfeseite öffnet, bleibt der Dialog offen und der Fehler steht im Protokoll.
            var link = Host.Get<LinkLabel>(dlg, "lblCalsaTorLink");
            // Control.OnClick is protected, so reflection raises the link's click as a user's
            // click would.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(link, new object[] { EventArgs.Empty });
            Host.Settle();
            Assert.True(dlg.Visible);
            Assert.Contains("lblCalsaTorLink_Click", File.ReadAllText(IPropertyGrid.MISC.Logger.LogFile));
            Host.Get<TextBox>(dlg, "tbNeueKonfig").Text = "Kurz";
            // Calls the handler directly, so the new configuration "Kurz" is created without a
            // button press.
            Host.Invoke(dlg, "btnNeueKonfigÜbernehmen_Click", null, EventArgs.Empty);
            var grid = Host.Get<DataGridView>(dlg, "dataGridView1");
            // There are 13 columns, with Farbe last at index 12, the same order the import test
            // asserts.
            Assert.Equal(13, grid.Columns.Count);
            Assert.Equal("Farbe", grid.Columns[12].Name);
            // The new configuration already holds Beschreibung and Dateiname, so only properties
            // it lacks, such as Autor, remain available.
            var verfügbar = Host.Get<ListView>(dlg, "listviewVerfügbare").Items.Cast<ListViewItem>().Select(i => i.Text);
            Assert.DoesNotContain("Beschreibung", verfügbar);
            Assert.DoesNotContain("Dateiname", verfügbar);
            Assert.Contains("Autor", verfügbar);
            // Single throws unless exactly one row is named Beschreibung.
            var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Beschreibung");
            // Clearing the selection first makes sure that only this row is removed.
            grid.ClearSelection();
            row.Selected = true;
            Host.Invoke(dlg, "btnEntfernen_Click", null, EventArgs.Empty);
            Assert.Contains("Beschreibung", Host.Get<ListView>(dlg, "listviewVerfügbare").Items.Cast<ListViewItem>().Select(i => i.Text));
            // This value is checked only after Settings.Reload, which shows it was saved and not
            // just held in memory.
            Host.Get<NumericUpDown>(dlg, "nudMaxExemplare").Value = 77;
            Host.Invoke(dlg, "btnOK_Click", null, EventArgs.Empty);
        });
        h.Ctl<Button>("btnIPropsAuswählen").PerformClick();
        Host.Settle();

        var box = h.Ctl<ComboBox>("coboiPropKonfig");
        // Both configurations are listed in the order they were created, and the new one is left
        // selected.
        Assert.Equal(new[] { "Vorgabe", "Kurz" }, box.Items.Cast<string>());
        Assert.Equal("Kurz", box.Text);
        // "Kurz" had Beschreibung removed, so the main window no longer shows it.
        Assert.False(h.Values().ContainsKey("Beschreibung"));
        box.SelectedItem = "Vorgabe";
        // Switching back updates the window later, so Pump waits until the value appears.
        Host.Pump(() => h.Values().ContainsKey("Beschreibung"));
        Assert.Equal("Antriebswelle", h.Values()["Beschreibung"]);

        // Saving leaves a copy named CfgFileName + ".alt.xml" beside the configuration file.
        Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(Configuration.CfgPathLocalized), Configuration.CfgFileName + ".alt.xml")));
        Settings.Default.Reload();
        Assert.Equal(77, Settings.Default.MaxExemplare);
    }

    [Fact]
    public void Eindeutig_nur_mit_Exemplar_Zeile_nach_oben_und_Farbe_beider_Schreibweisen()
    {
        using var h = new Host("Welle.ipt").Show();
        Host.WhenShown<frmIPropsAuswählen>(dlg =>
        {
            var grid = Host.Get<DataGridView>(dlg, "dataGridView1");
            var dt = (DataTable)grid.DataSource;
            // The index is looked up on every call, because moving and removing rows changes it.
            int Zeile(string name) => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Index;
            // Klick calls only the dialog's handler, whereas Maus below also lets the grid do its
            // own checkbox toggling.
            void Klick(int col, int row) => Host.Invoke(dlg, "dataGridView1_CellClick", null, new DataGridViewCellEventArgs(col, row));
            // Ein Mausklick wie vom Benutzer: auch die eigene Umschaltung des Grids läuft
            void Maus(int col, int row)
            {
                var r = grid.GetCellDisplayRectangle(col, row, false);
                var a = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                // The protected mouse methods are called in the order of a real click; OnClick
                // accepts the MouseEventArgs because it is an EventArgs.
                foreach (var m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp", "OnClick", "OnMouseClick" })
                    typeof(DataGridView).GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { a });
                Host.Settle(100);
            }
            // Ein Klick schaltet einmal um, auch nachdem das Grid die Zelle verlassen hat; Darstellung bleibt
            Maus(6, Zeile("Revisionsnummer"));
            Maus(5, Zeile("Beschreibung"));
            Maus(5, Zeile("Darstellung"));
            Maus(6, Zeile("Darstellung"));
            // Going by the column order asserted in the import test, 5 is Datei, 6 is Exemplar and
            // 7 is Eindeutig. The table rows are read by grid index.
            Assert.True((bool)dt.Rows[Zeile("Revisionsnummer")][6]);
            Assert.False((bool)dt.Rows[Zeile("Beschreibung")][5]);
            Assert.False((bool)dt.Rows[Zeile("Darstellung")][5]);
            Assert.False((bool)dt.Rows[Zeile("Darstellung")][6]);

            string hinweis = null;
            // Catches the first form that is neither the dialog nor the main window, keeps its
            // caption and closes it.
            Host.WhenShown<Form>(box => { hinweis = box.Text; box.Close(); }, f => !(f is frmIPropsAuswählen) && !(f is Form1));
            Klick(7, Zeile("Bauteilnummer"));
            // Waits up to 2000 for that notice box before checking that Eindeutig was refused for
            // Bauteilnummer.
            Host.Pump(() => hinweis != null, 2000);
            Assert.False((bool)dt.Rows[Zeile("Bauteilnummer")][7]);
            Klick(7, Zeile("Position"));
            // Position is expected to accept Eindeutig when clicked the same way.
            Assert.True((bool)dt.Rows[Zeile("Position")][7]);

            grid.ClearSelection();
            grid.Rows[Zeile("Beschreibung")].Selected = true;
            // One press is expected to move Beschreibung to index 0.
            Host.Invoke(dlg, "btnNachOben_Click", null, EventArgs.Empty);
            Assert.Equal(0, Zeile("Beschreibung"));
            Host.Invoke(dlg, "btnEntfernen_Click", null, EventArgs.Empty);
            Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == "Beschreibung");

            // Eine Konfiguration ohne Zeilen wird angezeigt
            Host.Get<TextBox>(dlg, "tbNeueKonfig").Text = "Leer";
            Host.Invoke(dlg, "btnNeueKonfigÜbernehmen_Click", null, EventArgs.Empty);
            // Removes rows one at a time, always selecting row 0, until the configuration is
            // empty.
            while (grid.Rows.Count > 0) { grid.ClearSelection(); grid.Rows[0].Selected = true; Host.Invoke(dlg, "btnEntfernen_Click", null, EventArgs.Empty); }
            var konfig = Host.Get<ComboBox>(dlg, "coboiPropKonfig");
            // Switching away and back reloads "Leer", which must show zero rows rather than keep
            // the old ones.
            konfig.SelectedItem = "Vorgabe";
            konfig.SelectedItem = "Leer";
            Assert.Equal(0, grid.Rows.Count);
            konfig.SelectedItem = "Vorgabe";

            // 0xFF8000 (16744448) has no alpha byte, while FromArgb(255, 128, 0).ToArgb() is
            // 0xFFFF8000, which as an int is -32768. Both must be read as the same opaque orange.
            dt.Rows[0]["Farbe"] = 0xFF8000;
            dt.Rows[1]["Farbe"] = System.Drawing.Color.FromArgb(255, 128, 0).ToArgb();
            Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 128, 0).ToArgb(), Configuration.GetRowColor(0).ToArgb());
            Assert.Equal(Configuration.GetRowColor(0), Configuration.GetRowColor(1));
            // Closing the dialog ends the steps that the click below starts.
            dlg.Close();
        });
        h.Ctl<Button>("btnIPropsAuswählen").PerformClick();
    }

    /// <summary>
    /// A file written in the older seven-column layout must be read, and then widened to the
    /// current thirteen columns.
    /// </summary>
    [Fact]
    public void Aeltere_Datei_bekommt_die_fehlenden_Spalten_in_der_richtigen_Reihenfolge()
    {
        string pfad = Configuration.CfgPathLocalized;
        // The file's text is kept so that the finally block can put it back.
        string sicherung = File.ReadAllText(pfad);
        try
        {
            var alt = new DataTable("Vorgabe");
            foreach (var c in new[] { "EigenschaftName", "Datentyp", "NurLesen", "Werte", "Datei", "Exemplar", "Eindeutig" })
                alt.Columns.Add(c, c == "EigenschaftName" || c == "Datentyp" || c == "Werte" ? typeof(string) : typeof(bool));
            // "A|B" is split on | into DefaultValues, and Datei true becomes FromDocument.
            alt.Rows.Add("Bauteilnummer", "Text", false, "A|B", true, false, false);
            var ds = new DataSet("iPropertyBrowser2025");
            ds.Tables.Add(alt);
            // WriteSchema stores the column types, so the bool columns are read back as bools.
            ds.WriteXml(pfad, XmlWriteMode.WriteSchema);

            var defs = Configuration.Import("Vorgabe");
            Assert.Equal(new[] { "A", "B" }, defs.Single().DefaultValues);
            Assert.True(defs.Single().FromDocument);

            using var box = new ComboBox();
            using var grid = new DataGridView();
            Configuration.XmlImport(box, grid);
            var dt = (DataTable)grid.DataSource;
            // The missing columns, Fix, IstSystem, IPT, IAM, IDWDWG and Farbe, are inserted at
            // their places and are not appended.
            Assert.Equal(
                new[] { "EigenschaftName", "Datentyp", "NurLesen", "Werte", "Fix", "Datei", "Exemplar", "Eindeutig", "IstSystem", "IPT", "IAM", "IDWDWG", "Farbe" },
                dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The values already in the file survive the widening.
            Assert.Equal("A|B", dt.Rows[0]["Werte"]);
            Assert.Equal(true, dt.Rows[0]["Datei"]);
        }
        finally { File.WriteAllText(pfad, sicherung); }
    }

    [Fact]
    public void Erster_Start_auf_Englisch_legt_die_Vorgabe_englisch_mit_den_Arten_ihrer_Zeilen_an()
    {
        // The culture is kept so that the finally block can restore it.
        var kultur = System.Threading.Thread.CurrentThread.CurrentUICulture;
        File.Delete(Configuration.CfgPathLocalized);
        // Wie beim ersten Start des Programms sind noch keine Übersetzungen geladen.
        ITTranslate2026_Net10.LocalizationManager.Instance.Load("", "en");
        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
        try
        {
            using var h = new Host("Welle.ipt").Show();
            // With no file, an English UI creates the default configuration under the name
            // "Default".
            Assert.Equal(new[] { "Default" }, h.Ctl<ComboBox>("coboiPropKonfig").Items.Cast<string>());
            Assert.Equal(h.Doc("Welle.ipt").FullFileName, h.Label("Filename").Tag);
            // The values offered for Material and Oberfläche stay as written in German; they are
            // not translated.
            Assert.Contains("Stahl", Host.Combo(h.Row("Material")).Items.Cast<string>());
            Assert.Contains("verzinkt", Host.Combo(h.Row("Oberfläche")).Items.Cast<string>());
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = kultur;
            // The culture is put back before DialogTests.VorgabeWiederherstellen handles the file
            // this test created.
            DialogTests.VorgabeWiederherstellen();
        }
    }

    [Fact]
    public void Dunkles_und_helles_Thema_geben_dem_Fenster_ihre_Farben()
    {
        using var h = new Host("Welle.ipt").Show();
        // Dark is activated first, so the light assertion shows a switch back and not just the
        // starting colours.
        h.App.ThemeManager.Themes["DarkTheme"].Activate();
        Assert.Equal(BasicColors.BackgroundDark, h.Form.BackColor);
        h.App.ThemeManager.Themes["LightTheme"].Activate();
        Assert.Equal(BasicColors.SurfaceLight, h.Form.BackColor);
    }
}
