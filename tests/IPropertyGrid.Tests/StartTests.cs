/*
 * Checks that showing the main window fills the grid with the active part's part number and
 * description.
 */
namespace IPropertyGrid.Tests;

public class StartTests
{
    [Fact]
    public void Form1_Shown_fuellt_das_Grid_mit_dem_aktiven_Dokument()
    {
        using var h = new Host("Welle.ipt").Show();
        var werte = h.Values();
        Assert.Equal("W-1001", werte["Bauteilnummer"]);
        Assert.Equal("Antriebswelle", werte["Beschreibung"]);
    }
}
