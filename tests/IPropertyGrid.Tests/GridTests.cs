/*
 * Checks what the property grid shows for the current Inventor selection: one occurrence, several
 * occurrences with a combined entry and one entry per file, and a drawing switching between model
 * and drawing properties. It also checks that edits and the chosen material are written back. Each
 * test opens sample documents through Host, changes the selection or a value, and pumps messages
 * until the grid shows the expected text. It then reads the values back from the grid or from the
 * document's property sets.
 */
using System.Windows.Forms;
using Inventor;

namespace IPropertyGrid.Tests;

/// <summary>What the grid shows for the selection (issue 5).</summary>
public class GridTests
{
    /// <summary>
    /// Position is an occurrence row and is shown in bold; Beschreibung belongs to the file and
    /// stays regular.
    /// </summary>
    [Fact]
    public void Ein_Exemplar_zeigt_seine_Werte_und_kennzeichnet_Exemplarzeilen()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Select("Welle:1");
        var werte = h.Values();
        Assert.Equal("W-1001", werte["Bauteilnummer"]);
        Assert.Equal("1", werte["Position"]);
        Assert.True(h.Label("Position").Font.Bold);
        Assert.False(h.Label("Beschreibung").Font.Bold);
    }

    /// <summary>
    /// Values that differ between the files show the placeholder verschieden; a shared value such
    /// as Stahl is shown as it is.
    /// </summary>
    [Fact]
    public void Zwei_Exemplare_zeigen_Gesamtauswahl_verschieden_und_je_Datei_ihre_Werte()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Select("Welle:1", "Lager:1");
        var liste = h.Ctl<ComboBox>("coboFileList");
        Assert.Equal(new[] { "- Gesamte Auswahl (2) -", "Welle.ipt", "Lager.ipt" }, liste.Items.Cast<string>());
        Assert.Equal("verschieden", h.Values()["Bauteilnummer"]);
        Assert.Equal("Stahl", h.Values()["Material"]);

        // Index 2 is Lager.ipt; the grid and the form title both switch to that file.
        liste.SelectedIndex = 2;
        Host.Settle();
        Assert.Equal("L-6204", h.Values()["Bauteilnummer"]);
        Assert.Equal("Lager.ipt", h.Form.Text);

        // Zwei Exemplare einer Datei: ein Eintrag für die Datei
        h.Select("Welle:1", "Welle:2");
        Assert.Equal(new[] { "- Gesamte Auswahl (2) -", "Welle.ipt" }, liste.Items.Cast<string>());
    }

    /// <summary>
    /// By default a drawing shows the model of its first view. The drawing option switches to the
    /// drawing's own values, and selecting view 1 shows that view's model again.
    /// </summary>
    [Fact]
    public void Zeichnung_zeigt_Modell_der_Erstansicht_oder_Zeichnung_und_gewaehlte_Ansichten()
    {
        using var h = new Host("Zeichnung.idw").Show();
        Assert.Equal("W-1001", h.Values()["Bauteilnummer"]);
        Assert.Equal("1:1", h.Values()["Maßstab"]);

        h.Ctl<RadioButton>("rbIPropsFromDrawing").Checked = true;
        // The switch rebuilds the grid later, so the test pumps until the new value appears.
        Host.Pump(() => h.Values()["Bauteilnummer"] == "Z-1001");
        Assert.Equal("Z-1001", h.Values()["Bauteilnummer"]);

        var zeichnung = (DrawingDocument)h.App.ActiveDocument;
        zeichnung.SelectSet.Select(zeichnung.ActiveSheet.DrawingViews[1]);
        Host.Pump(() => h.Values()["Bauteilnummer"] == "W-1001");
        Assert.Equal("W-1001", h.Values()["Bauteilnummer"]);
    }

    /// <summary>
    /// An edit with two files selected must reach both Welle.ipt and Lager.ipt.
    /// </summary>
    [Fact]
    public void Bearbeiten_schreibt_in_jedes_Exemplar_und_verschieden_wird_nie_geschrieben()
    {
        using var h = new Host("Baugruppe.iam").Show();
        h.Select("Welle:1", "Lager:1");
        Host.Type(h.Row("Beschreibung"), "Bauteil");
        Host.Pump(() => h.Values()["Beschreibung"] == "Bauteil");
        Assert.Equal("Bauteil", h.Values()["Beschreibung"]);
        Assert.Equal("Bauteil", h.Doc("Welle.ipt").PropertySets["Design Tracking Properties"]["Description"].Value);
        Assert.Equal("Bauteil", h.Doc("Lager.ipt").PropertySets["Design Tracking Properties"]["Description"].Value);

        // "verschieden" ist nur Platzhalter
        Host.Type(h.Row("Bauteilnummer"), "verschieden");
        Host.Settle();
        Assert.Equal("W-1001", h.Doc("Welle.ipt").PropertySets["Design Tracking Properties"]["Part Number"].Value);
    }

    /// <summary>
    /// The material combo lists library materials, and choosing one sets the part's active
    /// material, compared here by its display name.
    /// </summary>
    [Fact]
    public void Material_wird_aus_der_Bibliothek_gewaehlt()
    {
        using var h = new Host("Welle.ipt").Show();
        var material = Host.Combo(h.Row("Material"));
        Assert.Contains("Aluminium", material.Items.Cast<string>());
        material.SelectedItem = "Aluminium";
        Host.Pump(() => h.Values()["Material"] == "Aluminium");
        Assert.Equal("Aluminium", ((PartDocument)h.Doc("Welle.ipt")).ActiveMaterial.DisplayName);
    }
}
