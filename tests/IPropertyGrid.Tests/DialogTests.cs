/*
 * Drives the dialogs that the main window opens (search, drawing sync, custom property definition
 * and value-list editing) on copies of the sample documents shown in Form1 by Host. Dialogs that
 * block the click are handled by registering Host.WhenShown before the click; its timer callback
 * acts on the dialog and closes it. Private handlers and controls are reached by reflection
 * through Host.Invoke and Host.Get. Tests that change the iProperty configuration restore it in
 * finally through VorgabeWiederherstellen, so later tests see the default file and setting again.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Inventor;
using TextBox = System.Windows.Forms.TextBox;
using Settings = IPropertyGrid.Properties.Settings;

namespace IPropertyGrid.Tests;

/// <summary>The dialogs the windows open (issue 9).</summary>
public class DialogTests
{
    /// <summary>
    /// Single throws if no button, or more than one, carries exactly this text, so a renamed or
    /// duplicated caption fails the test here.
    /// </summary>
    private static Button Knopf(Form f, string text) => f.Controls.OfType<Button>().Single(b => b.Text == text);

    /// <summary>Runs act in the configuration dialog opened from the main window; the file is back to the default after.</summary>
    private static void ImKonfigurationsdialog(Host h, Action<frmIPropsAuswählen> act)
    {
        // Registered before the click because the timer must already run when the click enters the
        // dialog's message loop; after act, btnOK_Click commits the dialog the same way a user
        // pressing OK would.
        Host.WhenShown<frmIPropsAuswählen>(dlg => { act(dlg); Host.Invoke(dlg, "btnOK_Click", null, EventArgs.Empty); });
        h.Ctl<Button>("btnIPropsAuswählen").PerformClick();
        // Lets the main window finish the rebuilds posted after the dialog closed, so the caller's
        // asserts see the updated grid.
        Host.Settle();
    }

    /// <summary>
    /// Removes the localized configuration file and puts iPropConfig back to Vorgabe; Save persists
    /// the setting so the next Host starts from the default.
    /// </summary>
    internal static void VorgabeWiederherstellen()
    {
        File.Delete(Configuration.CfgPathLocalized);
        Settings.Default.iPropConfig = "Vorgabe";
        Settings.Default.Save();
    }

    /// <summary>
    /// Searches part number W-1001 and expects both Welle occurrences selected in Inventor. It then
    /// searches * within that result and checks that closing the form with a view name creates a
    /// design view showing only those occurrences.
    /// </summary>
    [Fact]
    public void Suche_waehlt_Treffer_sucht_im_letzten_Ergebnis_und_erstellt_eine_Ansichtsdarstellung()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Ctl<Button>("btnSuchen").PerformClick();
        var frm = System.Windows.Forms.Application.OpenForms.OfType<frmSuchen>().Single();
        var eigenschaft = Host.Get<ComboBox>(frm, "coboEigenschaft");
        // If the entry is missing, FindStringExact gives -1, which clears the selection rather
        // than throwing.
        eigenschaft.SelectedIndex = eigenschaft.FindStringExact("Bauteilnummer");
        Host.Get<TextBox>(frm, "tbWert").Text = "W-1001";
        Host.Invoke(frm, "btnSuchen_Click", null, EventArgs.Empty);
        var auswahl = h.App.ActiveDocument.SelectSet;
        Assert.Equal(new[] { "Welle:1", "Welle:2" }, auswahl.Cast<ComponentOccurrence>().Select(o => o.Name));

        // Zweite Suche im letzten Ergebnis: alles, aber nur die Wellen
        Host.Get<CheckBox>(frm, "cbInLetztemErgebnis").Checked = true;
        // With the box checked, * matches every row, but only rows of the previous result are
        // searched, so two rows remain instead of three.
        Host.Get<TextBox>(frm, "tbWert").Text = "*";
        Host.Invoke(frm, "btnSuchen_Click", null, EventArgs.Empty);
        Assert.Equal(2, frm.LetzterAuswahlsatz.Rows.Count);

        // Only the name is typed here; the asserts after Close and Settle show that the
        // representation is made when the form closes.
        Host.Get<ComboBox>(frm, "coboDarstellung").Text = "Nur Wellen";
        frm.Close();
        Host.Settle();
        var occs = ((AssemblyDocument)h.App.ActiveDocument).ComponentDefinition.Occurrences.Cast<ComponentOccurrence>();
        // In Occurrences order, both Welle occurrences stay visible and the third, not found by
        // the search, is hidden.
        Assert.Equal(new[] { true, true, false }, occs.Select(o => o.Visible));
        Assert.Contains(((AssemblyDocument)h.App.ActiveDocument).ComponentDefinition.RepresentationsManager
            .DesignViewRepresentations.Cast<DesignViewRepresentation>(), d => d.Name == "Nur Wellen");
    }

    /// <summary>
    /// The model's part number differs from the drawing's, and pressing sync copies it into the
    /// drawing. A second run ticks auto-sync but cancels, and the saved AutoSync must stay false.
    /// </summary>
    [Fact]
    public void Sync_uebernimmt_einen_abweichenden_Modellwert_in_die_Zeichnung()
    {
        using var h = new Host("Zeichnung.idw").Show();
        Host.WhenShown<frmIPropSync>(f => f.btnSync.PerformClick());
        h.Call("btnSync_Click", null, EventArgs.Empty);
        Assert.Equal("W-1001", h.App.ActiveDocument.PropertySets["Design Tracking Properties"]["Part Number"].Value);

        // Abbrechen behält die bisherige Einstellung, auch wenn die Auswahl angehakt wurde
        Host.WhenShown<frmIPropSync>(f => { Host.Get<CheckBox>(f, "cbAutoSync").Checked = true; Host.Get<Button>(f, "btnAbbrechen").PerformClick(); });
        h.Call("btnSync_Click", null, EventArgs.Empty);
        Assert.False(Settings.Default.AutoSync);
    }

    /// <summary>
    /// Adds one custom property for each type index from 0 to 3 through the definition dialog. It
    /// checks the empty-name hint, the duplicate message, the type texts in the configuration table
    /// and the controls the main grid builds for the new rows.
    /// </summary>
    [Fact]
    public void Neue_benutzerdefinierte_Eigenschaft_jedes_Typs_wird_Zeile_leerer_Name_und_Doppelte_nicht()
    {
        try
        {
            using var h = new Host("Welle.ipt").Show();
            string doppelt = null;
            ImKonfigurationsdialog(h, dlg =>
            {
                // Queues the callback, then opens the definition dialog; vorOK runs before the
                // name is filled in, so it acts on an empty name.
                void Neu(string name, int typ, Action<frmBenDefIpropDefinieren> vorOK = null)
                {
                    Host.WhenShown<frmBenDefIpropDefinieren>(f =>
                    {
                        vorOK?.Invoke(f);
                        Host.Get<TextBox>(f, "tbName").Text = name;
                        Host.Get<ComboBox>(f, "cboTyp").SelectedIndex = typ;
                        Knopf(f, "OK").PerformClick();
                    });
                    Host.Invoke(dlg, "btnIPropNeu_Click", null, EventArgs.Empty);
                }
                Neu("Kunde", 0, f =>
                {
                    // OK without a name must keep the dialog open and show the hint; the outer
                    // callback then fills in the name and presses OK again.
                    Knopf(f, "OK").PerformClick();
                    Assert.True(f.Visible);
                    Assert.Equal("Bitte einen Namen eingeben.", Host.Get<Label>(f, "lblHinweis").Text);
                });
                Neu("Abnahme", 1);
                Neu("Stückzahl", 2);
                Neu("Freigegeben", 3);
                // The duplicate message appears in a form titled like the configuration dialog;
                // match excludes dlg itself, and the first label's text is kept for the assert
                // made after the dialog is gone.
                Host.WhenShown<Form>(box => { doppelt = box.Controls.OfType<Label>().First().Text; box.Close(); },
                    f => f != dlg && f.Text == dlg.Text);
                // Differs from Kunde only in case, and the expected message shows that the
                // duplicate check ignores case.
                Neu("kunde", 0);

                var dt = (DataTable)Host.Get<DataGridView>(dlg, "dataGridView1").DataSource;
                // Column 0 holds the name and column 1 the type text; Single fails if a name was
                // added twice.
                string Typ(string name) => (string)dt.Rows.Cast<DataRow>().Single(r => (string)r[0] == name)[1];
                Assert.Equal(new[] { "Text", "Datum", "Anzahl", "Ja oder Nein" }, new[] { Typ("Kunde"), Typ("Abnahme"), Typ("Stückzahl"), Typ("Freigegeben") });
            });
            Assert.Equal("Es gibt bereits ein iProperty mit dem Namen \"kunde\".", doppelt);
            // After OK the main grid has the new rows: the date type gets a DateTimePicker and the
            // yes/no type a combo with Ja and Nein.
            Assert.True(h.Values().ContainsKey("Kunde"));
            Assert.IsType<DateTimePicker>(h.Row("Abnahme"));
            Assert.Equal(new[] { "Ja", "Nein" }, Host.Combo(h.Row("Freigegeben")).Items.Cast<string>());
        }
        finally { VorgabeWiederherstellen(); }
    }

    /// <summary>
    /// Edits the value list of Oberfläche in the configuration dialog and checks that the table
    /// stores it joined with | and that the main grid's combo offers the new entries.
    /// </summary>
    [Fact]
    public void Bearbeitete_Werteliste_steht_in_der_Zeile_und_als_Auswahl_im_Hauptfenster()
    {
        try
        {
            using var h = new Host("Welle.ipt").Show();
            ImKonfigurationsdialog(h, dlg =>
            {
                var grid = Host.Get<DataGridView>(dlg, "dataGridView1");
                int zeile = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Oberfläche").Index;
                Host.WhenShown<frmAuswahlliste>(f =>
                {
                    // The editor shows the stored list one value per line, separated by CRLF.
                    Assert.Equal("roh\r\nlackiert\r\nverzinkt\r\npulverbeschichtet", Host.Get<TextBox>(f, "tbWerte").Text);
                    // The trailing line break adds no empty entry: the stored value becomes
                    // roh|matt.
                    Host.Get<TextBox>(f, "tbWerte").Text = "roh\r\nmatt\r\n";
                    Knopf(f, "OK").PerformClick();
                });
                // A click in column 3 of the Oberfläche row is what opens the list editor.
                Host.Invoke(dlg, "dataGridView1_CellClick", null, new DataGridViewCellEventArgs(3, zeile));
                Assert.Equal("roh|matt", ((DataTable)grid.DataSource).Rows[zeile][3]);
            });
            // geschliffen follows the edited entries, so the combo holds more than the list alone.
            Assert.Equal(new[] { "roh", "matt", "geschliffen" }, Host.Combo(h.Row("Oberfläche")).Items.Cast<string>());
        }
        finally { VorgabeWiederherstellen(); }
    }
}
