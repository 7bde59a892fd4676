/*
 * Supplies the button images as blank bitmaps that are created on first use and then shared. Every
 * property forwards to Bild, which keys its cache by the calling property's name. The same Bitmap
 * instance is returned to every caller, so disposing it would break every other user of that
 * image.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

namespace IPropertyGrid.Properties;

/// <summary>
/// Die Bilder der Schaltflächen als leere (transparente) Platzhalter in der Größe, in der sie gezeigt
/// werden: 16×16, die iPropSync-Bilder von btnSync 26×16. Jedes Bild wird einmal erzeugt.
/// </summary>
internal static class Resources
{
    /// <summary>
    /// Maps each property name to its one bitmap; every access goes through Bild under a lock on
    /// this dictionary.
    /// </summary>
    private static readonly Dictionary<string, Bitmap> cache = new();

    /// <summary>
    /// The compiler fills name with the calling property's name; for example, iPropSync gives the
    /// key "iPropSync" and a 26×16 bitmap. Width and height only take effect on the first call for
    /// a name, because later calls return the cached instance.
    /// </summary>
    private static Bitmap Bild(int width = 16, int height = 16, [CallerMemberName] string name = null)
    {
        // The lock means that two threads touching an image for the first time still create only
        // one bitmap for it.
        lock (cache)
        {
            if (!cache.TryGetValue(name, out var bmp)) cache[name] = bmp = new Bitmap(width, height);
            return bmp;
        }
    }

    internal static Bitmap bom_icon_for_black => Bild();
    internal static Bitmap bom_icon_for_black_grey => Bild();
    internal static Bitmap bom_icon_grey => Bild();
    internal static Bitmap bom_icon_transparent => Bild();
    internal static Bitmap cfg_imp_export_16x16 => Bild();
    internal static Bitmap cfg_imp_export_16x16White => Bild();
    internal static Bitmap HinzuIcon => Bild();
    /// <summary>
    /// The four iPropSync images pass 26×16; all other properties use the 16×16 defaults.
    /// </summary>
    internal static Bitmap iPropSync => Bild(26, 16);
    internal static Bitmap iPropSync_Grey => Bild(26, 16);
    internal static Bitmap iPropSync_Transparent_Black => Bild(26, 16);
    internal static Bitmap iPropSync_Transparent_Grey => Bild(26, 16);
    internal static Bitmap iProperty_1 => Bild();
    internal static Bitmap keys => Bild();
    internal static Bitmap LizenzIcon => Bild();
    internal static Bitmap LoeschenIcon => Bild();
    internal static Bitmap MasseSummierung => Bild();
    internal static Bitmap MasseSummierungActiveColor => Bild();
    internal static Bitmap ModelStateEditScope => Bild();
    internal static Bitmap ModelStateEditScopeActiveColor => Bild();
    internal static Bitmap ModelStateEditScopeDark => Bild();
    internal static Bitmap paintbrush_transparent => Bild();
    internal static Bitmap refresh1 => Bild();
    internal static Bitmap search_icon => Bild();
    internal static Bitmap search_icon_for_black => Bild();
    internal static Bitmap search_icon_for_black_grey => Bild();
    internal static Bitmap search_icon_grey => Bild();
    internal static Bitmap SpreadSheet => Bild();
    internal static Bitmap UebernehmenIcon => Bild();
    internal static Bitmap UpdateIcon => Bild();
}
