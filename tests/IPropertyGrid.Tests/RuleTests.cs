/*
 * Checks two helpers from the property-chain code: the colour extensions that make Inventor
 * colours with an opacity, and the text report of rejected sheets, together with ChainPath depth
 * and matching.
 */
using IPropertyGrid.PropertyChain;

namespace IPropertyGrid.Tests;

public class RuleTests
{
    [Fact]
    public void InventorColorExtensions_geben_die_genannten_Farben()
    {
        var to = new Inventor.Application().TransientObjects;
        var blau = to.CreateColorFromRGBO(InventorColorExtensions.ColorRGBO.Blau);
        // The named colours carry their own opacity.
        Assert.Equal((0, 148, 255, 0.25), (blau.Red, blau.Green, blau.Blue, blau.Opacity));
        var weiss = to.CreateColorFromRGBO(InventorColorExtensions.ColorRGBO.Weiss);
        Assert.Equal((240, 240, 240, 0.5), (weiss.Red, weiss.Green, weiss.Blue, weiss.Opacity));
        var win = to.CreateColor(System.Drawing.Color.FromArgb(10, 20, 30));
        // A Windows colour given without alpha gets opacity 0.25.
        Assert.Equal((10, 20, 30, 0.25), (win.Red, win.Green, win.Blue, win.Opacity));
        var halb = to.CreateColorFromRGBO(System.Drawing.Color.FromArgb(51, 1, 2, 3));
        // Alpha 51 of 255 becomes opacity 0.2 (51 / 255).
        Assert.Equal((1, 2, 3, 0.2), (halb.Red, halb.Green, halb.Blue, halb.Opacity));
    }

    [Fact]
    public void ChainImportReport_gruppiert_ordnet_und_benennt_Zellen()
    {
        var issues = new[]
        {
            new ChainIssue(default, "maße", 5, 3, "c"),
            new ChainIssue(default, "Bauteile", 0, 0, "leer"),
            new ChainIssue(default, "MASSE", 2, 0, "b"),
            new ChainIssue(default, "Maße", 5, 27, "d"),
        };
        // maße and Maße share one block under the first spelling seen. Row 0 gives a sheet line,
        // column 0 a row line, and columns count from 1 as letters: 3 is C, 27 is AA.
        Assert.Equal(
            "Blatt 'Bauteile' – verworfen (1 Problem(e)):\r\n  Blatt: leer\r\n\r\n" +
            "Blatt 'MASSE' – verworfen (1 Problem(e)):\r\n  Zeile 2: b\r\n\r\n" +
            "Blatt 'maße' – verworfen (2 Problem(e)):\r\n  Zelle C5: c\r\n  Zelle AA5: d",
            ChainImportReport.Format(issues).Replace(Environment.NewLine, "\r\n"));
        // With no issues the report is an empty string.
        Assert.Equal(string.Empty, ChainImportReport.Format(new ChainIssue[0]));

        // Depth counts entries up to the first null, so A, null, B gives 1; index 1 matches null,
        // and lowercase a does not match A.
        var path = new ChainPath(new[] { "A", null, "B" });
        Assert.Equal(1, path.Depth);
        Assert.True(path.Matches(1, null));
        Assert.False(path.Matches(0, "a"));
        Assert.Equal(3, new ChainPath(new[] { "A", "B", "C" }).Depth);
    }
}
