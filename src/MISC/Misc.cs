using IPropertyGrid.UIAppearance;
using System.Windows.Forms;

namespace IPropertyGrid.MISC;

/// <summary>Kleine Hilfen für die Tabelle und die Eingabefelder.</summary>
public static class Misc
{
    /// <summary>
    /// Kennzeichnet die Beschriftung einer Zeile mit Exemplar-Eigenschaften (fett).
    /// Eine Link-Beschriftung ist schon fett und unterstrichen und bleibt so.
    /// </summary>
    public static void MarkAsOccurrenceProperty(Label label)
    {
        if (label == null || label.Font.Underline)
            return;
        label.Font = PaintEventFonts.GetOccurrencePropFont(label);
    }

    /// <summary>
    /// Gemeinsamer Anzeigewert einer Zeile: der Wert, wenn alle Einträge ihn teilen (Einträge ohne
    /// die Eigenschaft zählen als eigener Wert), sonst "verschieden". Ohne Wert: Leertext.
    /// </summary>
    internal static string CommonValue(ITPropertyCollection coll)
    {
        var values = coll.ITProperties.Select(p => p.Prop == null ? null : p.Value ?? string.Empty).Distinct().ToList();
        if (values.Count > 1)
            return Constants._VERSCHIEDEN_;
        return values.FirstOrDefault() ?? string.Empty;
    }
}
