using ITTranslate2026_Net10;
using Syncfusion.Windows.Forms;
using System.Globalization;

namespace IPropertyGrid.MISC;

/// <summary>
/// Übersetzt die Standardtexte der Syncfusion-Controls (z. B. die Schaltflächen der MessageBoxAdv) über TR.T.
/// </summary>
public class SfControlsLocalizer : ILocalizationProvider
{
    /// <summary>Liefert den übersetzten Text; null für unbekannte Namen (dann gilt Syncfusions eigener Text).</summary>
    public string GetLocalizedString(CultureInfo culture, string name, object ctrl)
    {
        switch (name)
        {
            case "Yes": return TR.T("Ja", 101);            // * Yes
            case "No": return TR.T("Nein", 102);           // * No
            case "OK": return TR.T("OK", 103);             // * OK
            case "Cancel": return TR.T("Abbrechen", 104);  // * Cancel
            default: return null;
        }
    }
}
