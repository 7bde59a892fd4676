/*
 * Checks how the main window follows Inventor events. Selection changes, document activation and
 * undo each cause exactly one grid rebuild, counted by _updateGridSeq through Host.Passes. Saves
 * hold SelectSetWatcher.SuppressUpdate until the last after-event, and AutoSync writes the drawing
 * before it is saved. A watchdog blocks the display and later frees it, and suppressing the shown
 * occurrence clears the selection.
 */
using System.Windows.Forms;
using Inventor;
using IPropertyGrid.MISC;
using Settings = IPropertyGrid.Properties.Settings;

namespace IPropertyGrid.Tests;

/// <summary>The grid follows Inventor's selection, documents, commands and saves (issue 8).</summary>
public class WatcherTests
{
    /// <summary>
    /// Three selections in a row must give one rebuild. Pump stops at the first rebuild, and the
    /// Settle it runs then would let a second rebuild show up in Passes.
    /// </summary>
    [Fact]
    public void Auswahl_Dokumentwechsel_und_Rueckgaengig_bauen_je_einmal_neu()
    {
        using var h = new Host("Zeichnung.idw", "Baugruppe.iam").Show();
        var asm = (AssemblyDocument)h.App.ActiveDocument;
        var occs = asm.ComponentDefinition.Occurrences;

        int vorher = h.Passes;
        asm.SelectSet.Select(occs[1]);
        asm.SelectSet.Select(occs[2]);
        asm.SelectSet.Select(occs[3]);
        Host.Pump(() => h.Passes > vorher);
        Assert.Equal(vorher + 1, h.Passes);
        Assert.StartsWith("- Gesamte Auswahl (3)", h.Ctl<ComboBox>("coboFileList").Text);

        vorher = h.Passes;
        // Activating the drawing rebuilds once and shows the model of its first view, Welle.ipt.
        h.Doc("Zeichnung.idw").Activate();
        Host.Pump(() => h.Passes > vorher);
        Assert.Equal(vorher + 1, h.Passes);
        Assert.Equal("Welle.ipt", h.Ctl<ComboBox>("coboFileList").Text);

        // The value is changed before vorher is read, so only the rebuild caused by the undo is
        // counted, and the undo restores the description.
        h.Doc("Welle.ipt").PropertySets["Design Tracking Properties"]["Description"].Value = "Neu";
        vorher = h.Passes;
        h.App.TransactionManager.UndoTransaction();
        Host.Pump(() => h.Passes > vorher);
        Assert.Equal(vorher + 1, h.Passes);
        Assert.Equal("Antriebswelle", h.Values()["Beschreibung"]);
    }

    [Fact]
    public void Speichern_der_Baugruppe_sperrt_bis_zum_letzten_kAfter()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Doc("Welle.ipt").PropertySets["Design Tracking Properties"]["Description"].Value = "Neu";
        var gesperrt = new List<(EventTimingEnum, bool)>();
        // Added after the form's own handler, so each entry records the flag as the form left it
        // at that event.
        h.App.ApplicationEvents.OnSaveDocument += (_Document d, EventTimingEnum t, NameValueMap c, out HandlingCodeEnum hc) =>
        {
            gesperrt.Add((t, SelectSetWatcher.SuppressUpdate));
            hc = HandlingCodeEnum.kEventHandled;
        };
        h.App.ActiveDocument.Save();
        // Two before and two after events: the flag is set from the first event on and is already
        // cleared when the last after event reaches this handler.
        Assert.Equal(new[] { (EventTimingEnum.kBefore, true), (EventTimingEnum.kBefore, true), (EventTimingEnum.kAfter, true), (EventTimingEnum.kAfter, false) }, gesperrt);
    }

    /// <summary>
    /// With AutoSync on, the model's part number is copied into the drawing before saving, so the
    /// written file contains it.
    /// </summary>
    [Fact]
    public void Zeichnung_wird_mit_AutoSync_vor_dem_Speichern_synchronisiert()
    {
        Settings.Default.AutoSync = true;
        try
        {
            using var h = new Host("Zeichnung.idw").Show();
            h.App.ActiveDocument.Save();
            Assert.Contains("Part Number=W-1001", System.IO.File.ReadAllText(h.App.ActiveDocument.FullFileName));
        }
        finally { Settings.Default.AutoSync = false; }
    }

    [Fact]
    public void Watchdog_sperrt_nach_Test1_und_gibt_nach_der_Ruecksetzzeit_frei()
    {
        using var h = new Host("Welle.ipt").Show();
        var seit = h.Field<Dictionary<string, DateTime>>("_watchSince");
        h.Ctl<Button>("btnTest1").PerformClick();
        // The first tick notes when selectionByCode was set; later ticks compare against the time
        // in _watchSince.
        h.Call("WatchdogTick", null, EventArgs.Empty);

        // Die Zeit des Merkers wird vorgestellt, statt 30 und 60 s zu warten.
        seit["selectionByCode"] = DateTime.Now.AddSeconds(-31);
        h.Call("WatchdogTick", null, EventArgs.Empty);
        Assert.False(h.Ctl<TableLayoutPanel>("tlpMain").Enabled);
        Assert.StartsWith("Anzeige blockiert", h.Ctl<Label>("lblStatus").Text);

        int vorher = h.Passes;
        // Past the reset time the flag is cleared, the panel is enabled again and the grid
        // rebuilds, which raises Passes.
        seit["selectionByCode"] = DateTime.Now.AddSeconds(-61);
        h.Call("WatchdogTick", null, EventArgs.Empty);
        Host.Settle();
        Assert.True(h.Ctl<TableLayoutPanel>("tlpMain").Enabled);
        Assert.False(h.Field<bool>("selectionByCode"));
        Assert.True(h.Passes > vorher);
    }

    /// <summary>
    /// Suppressing the occurrence the grid shows must empty the selection, and the grid then shows
    /// B-0001 instead of the Lager values.
    /// </summary>
    [Fact]
    public void Unterdruecken_des_gezeigten_Exemplars_leert_die_Auswahl()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Select("Lager:1");
        var occ = (ComponentOccurrence)h.App.ActiveDocument.SelectSet[1];
        occ.Suppress();
        Host.Pump(() => h.Values()["Bauteilnummer"] == "B-0001");
        Assert.Equal(0, h.App.ActiveDocument.SelectSet.Count);
        Assert.Equal("B-0001", h.Values()["Bauteilnummer"]);
    }
}
