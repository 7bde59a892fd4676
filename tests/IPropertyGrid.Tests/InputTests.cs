/*
 * Exercises the grid's value controls. Text is written on Enter, with a prompt offering to write
 * other pending edits. Value lists, yes/no and date fields are written as user-defined properties.
 * The file-name label acts as a link, and rows are highlighted on hover. Keys and mouse events are
 * raised by calling Control's protected handlers through reflection, and values are read back from
 * the document with Prop.
 */
using System.Reflection;
using System.Windows.Forms;
using Document = Inventor.Document;
using Property = Inventor.Property;

namespace IPropertyGrid.Tests;

/// <summary>The grid's input controls (issue 7).</summary>
public class InputTests
{
    /// <summary>
    /// Looks up the set and the property by name and returns the raw value, so a yes/no value is
    /// compared as true rather than as text.
    /// </summary>
    private static object Prop(Document d, string set, string name) => d.PropertySets[set][name].Value;

    [Fact]
    public void Bauteilnummer_mit_Enter_wird_geschrieben_und_ein_zweites_Feld_auf_Nachfrage_mit()
    {
        using var h = new Host("Welle.ipt").Show();
        Host.Type(h.Row("Bauteilnummer"), "W-2000");
        Host.Pump(() => h.Values()["Bauteilnummer"] == "W-2000");
        Assert.Equal("W-2000", Prop(h.Doc("Welle.ipt"), "Design Tracking Properties", "Part Number"));

        string details = null;
        // The prompt is found by its Ja button. Its text box lists the pending edit, and pressing
        // Ja writes that edit as well.
        Host.WhenShown<Form>(box =>
        {
            details = box.Controls.OfType<TextBox>().Single().Text;
            box.Controls.OfType<Button>().Single(b => b.Text == "Ja").PerformClick();
        }, f => f.Controls.OfType<Button>().Any(b => b.Text == "Ja"));
        // Keys.None changes the text without committing it, which leaves a pending edit.
        Host.Type(h.Row("Beschreibung"), "Welle lang", Keys.None);
        // Enter on the part number then raises the prompt for the pending description.
        Host.Type(h.Row("Bauteilnummer"), "W-3000");
        Host.Pump(() => h.Values()["Bauteilnummer"] == "W-3000");
        Assert.Contains("Beschreibung = Welle lang", details);
        Assert.Equal("Welle lang", Prop(h.Doc("Welle.ipt"), "Design Tracking Properties", "Description"));
        Assert.Equal("W-3000", Prop(h.Doc("Welle.ipt"), "Design Tracking Properties", "Part Number"));
    }

    [Fact]
    public void Werteliste_Ja_Nein_und_Datum_werden_geschrieben()
    {
        using var h = new Host("Welle.ipt").Show();
        var user = "Inventor User Defined Properties";
        Host.Combo(h.Row("Oberfläche")).SelectedItem = "lackiert";
        Host.Pump(() => h.Values()["Oberfläche"] == "lackiert");
        Host.Combo(h.Row("Geprüft")).SelectedItem = "Ja";
        Host.Pump(() => h.Values()["Geprüft"] == "Ja");
        var datum = (DateTimePicker)h.Row("Liefertermin");
        datum.Value = new DateTime(2027, 1, 15);
        // The date is written to a user-defined property that may not exist yet, so the pump waits
        // for the property rather than for a grid text.
        Host.Pump(() => h.Doc("Welle.ipt").PropertySets[user].Cast<Property>().Any(p => p.Name == "Liefertermin"));

        var doc = h.Doc("Welle.ipt");
        Assert.Equal("lackiert", Prop(doc, user, "Oberfläche"));
        // Ja is stored as the boolean true, not as text.
        Assert.Equal(true, Prop(doc, user, "Geprüft"));
        // Only the date part is compared, so any time of day in the stored value does not matter.
        Assert.Equal(new DateTime(2027, 1, 15), Convert.ToDateTime(Prop(doc, user, "Liefertermin")).Date);
    }

    /// <summary>
    /// The file label's Tag holds the full path, and the label is styled as a link with a hand
    /// cursor and underline.
    /// </summary>
    [Fact]
    public void Dateizeile_ist_ein_Link_auf_die_Datei()
    {
        using var h = new Host("Welle.ipt").Show();
        var lbl = h.Label("Dateiname");
        Assert.Equal(h.Doc("Welle.ipt").FullFileName, lbl.Tag);
        Assert.Equal(Cursors.Hand, lbl.Cursor);
        Assert.True(lbl.Font.Underline);

        // Ohne Shell, die die Datei zeigt, bleibt das Programm offen und der Fehler steht im Protokoll.
        h.Call("LblPropName_Click", lbl, EventArgs.Empty);
        // Call would throw if the error escaped the handler; the log file must contain the
        // handler's name instead.
        Assert.Contains("LblPropName_Click", System.IO.File.ReadAllText(IPropertyGrid.MISC.Logger.LogFile));
    }

    /// <summary>
    /// Entering the value box darkens its row's label, and leaving restores the original colour.
    /// </summary>
    [Fact]
    public void Zeile_unter_der_Maus_wird_hervorgehoben_und_danach_zurueckgesetzt()
    {
        using var h = new Host("Welle.ipt").Show();
        var lbl = h.Label("Beschreibung");
        var vorher = lbl.BackColor;
        var onEnter = typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic);
        var onLeave = typeof(Control).GetMethod("OnMouseLeave", BindingFlags.Instance | BindingFlags.NonPublic);
        var box = h.Row("Beschreibung").Controls.OfType<TextBox>().Single();

        onEnter.Invoke(box, new object[] { EventArgs.Empty });
        // Each channel drops by 7; for example a back colour of 240,240,240 becomes 233,233,233.
        Assert.Equal(System.Drawing.Color.FromArgb(vorher.R - 7, vorher.G - 7, vorher.B - 7), lbl.BackColor);
        onLeave.Invoke(box, new object[] { EventArgs.Empty });
        Assert.Equal(vorher, lbl.BackColor);
    }
}
