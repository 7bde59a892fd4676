/*
 * Covers single behaviours of the main window: which parts-list command the BOM button runs,
 * switching the model state of selected occurrences, restoring the mass display from saved
 * settings, and keeping verschieden unique in a list across rebuilds. Tests that change Settings
 * reset them in finally, so other tests start from the defaults.
 */
using System.Reflection;
using System.Windows.Forms;
using Inventor;
using Settings = IPropertyGrid.Properties.Settings;

namespace IPropertyGrid.Tests;

/// <summary>The mended slips (issue 10).</summary>
public class SlipTests
{
    /// <summary>
    /// With the setting off, the button runs Inventor's own BOM command; with it on, the handler
    /// asks for a differently named command.
    /// </summary>
    [Fact]
    public void Stuecklistenknopf_folgt_der_Wahl_im_Konfigurationsdialog()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Ctl<Button>("btnBOM").PerformClick();
        Assert.Contains("AssemblyBillOfMaterialsCmd", h.App.CommandManager.ExecutedCommands);

        Settings.Default.CalsaTorStuecklVerwenden = true;
        try
        {
            // Der Befehl des Zusatzmoduls ist im Stand-in nicht registriert: gefragt wird nach ihm.
            var x = Assert.ThrowsAny<Exception>(() => h.Call("btnBOM_Click", null, EventArgs.Empty));
            // The handler is invoked by reflection, so its error may arrive wrapped as the inner
            // exception.
            Assert.Contains("IT2025_STUCKLISTE", (x.InnerException ?? x).Message);
        }
        finally { Settings.Default.CalsaTorStuecklVerwenden = false; }
    }

    /// <summary>
    /// Choosing a model state for one selected occurrence sets that occurrence's active state.
    /// </summary>
    [Fact]
    public void Modellzustand_eines_einzelnen_Exemplars_wird_aktiviert()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Select("Welle:1");
        var zustand = h.Ctl<ComboBox>("coboActiveModelState");
        Assert.Equal("[Primär]", zustand.Text);
        zustand.SelectedItem = "Kurz";
        Host.Settle();
        Assert.Equal("Kurz", ((ComponentOccurrence)h.App.ActiveDocument.SelectSet[1]).ActiveModelState);

        // Ein Exemplar mit einem weiteren Zustand bleibt in der Mehrfachauswahl und wird umgeschaltet
        h.Select("Welle:2", "Lager:1");
        // The two selected occurrences are in different states, so the combo shows the
        // placeholder; SelectSet[1] is the first selected, Welle:2.
        Assert.Equal("verschieden", zustand.Text);
        zustand.SelectedItem = "[Primär]";
        Host.Settle();
        Assert.Equal("[Primär]", ((ComponentOccurrence)h.App.ActiveDocument.SelectSet[1]).ActiveModelState);
    }

    [Fact]
    public void Masse_wie_zuvor_stellt_den_letzten_Zustand_wieder_her()
    {
        // Saved before Host creates Form1, so the form reads these values at start; finally puts
        // back 2 and false.
        Settings.Default.MasseeigenschaftenInBG = 3;
        Settings.Default.MasseeigenschaftZuletztAN = true;
        Settings.Default.Save();
        try
        {
            using var h = new Host("Welle.ipt").Show();
            Assert.True(h.Ctl<CheckBox>("cbCalculateMass").Checked);
            Host.Pump(() => h.Values().ContainsKey("Masse"));
            // ToString uses the current culture, like the grid's number text.
            Assert.Equal(1.25.ToString(), h.Values()["Masse"]);
        }
        finally
        {
            Settings.Default.MasseeigenschaftenInBG = 2;
            Settings.Default.MasseeigenschaftZuletztAN = false;
            Settings.Default.Save();
        }
    }

    /// <summary>
    /// Each rebuild must reuse the existing verschieden entry instead of adding another, and it
    /// stays first.
    /// </summary>
    [Fact]
    public void Verschieden_steht_nach_mehreren_Aufbauten_nur_einmal_in_der_Liste()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Select("Welle:1", "Welle:2");
        h.Ctl<Button>("btnUpdate").PerformClick();
        Host.Settle();
        h.Ctl<Button>("btnUpdate").PerformClick();
        Host.Settle();
        var liste = Host.Combo(h.Row("Darstellung")).Items.Cast<string>().ToList();
        Assert.Equal("verschieden", liste[0]);
        Assert.Single(liste, x => x == "verschieden");
    }
}
