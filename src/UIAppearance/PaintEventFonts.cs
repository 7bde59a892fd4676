namespace IPropertyGrid.UIAppearance;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Provides performance-optimized font management with caching to prevent GDI+ resource exhaustion.
/// Creating new Font objects on every Paint event creates massive GDI+ overhead and exhausts the
/// kernel GDI handle pool (10,000 per process), leading to silent UI corruption and font errors.
/// This class caches fonts globally and reuses them across all PropertyGrid controls.
/// </summary>
internal static class PaintEventFonts
{
    /// <summary>
    /// The process id in the file name gives each running instance its own log file.
    /// </summary>
    private static readonly string LogFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ITiPropertyBrowser", $"PaintEventFonts_{System.Diagnostics.Process.GetCurrentProcess().Id}.log");

    private static readonly object _lock = new object();

    /// <summary>
    /// Cache for fonts. Key is a combination of font name, size, and style.
    /// This prevents creating duplicate font objects on every Paint event.
    /// </summary>
    private static readonly Dictionary<string, Font> _fontCache = new Dictionary<string, Font>();

    /// <summary>
    /// Tracks the last used base font.
    /// </summary>
    private static string? _lastBaseFontKey = null;

    /// <summary>
    /// Initializes the font cache, which is emptied on process exit.
    /// </summary>
    static PaintEventFonts()
    {
        // Register cleanup handler to empty the cache on process exit
        AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
    }

    /// <summary>
    /// Handles application shutdown by emptying the font cache.
    /// </summary>
    private static void OnProcessExit(object? sender, EventArgs e)
    {
        InvalidateCache();
    }

    // ═══════════════════════════════════════════════════════════════
    // PUBLIC FONT ACCESS METHODS
    // ═══════════════════════════════════════════════════════════════

    /// <summary>
    /// Gets a cached font styled as Bold for occurrence properties.
    /// This creates a visually distinct style used for occurrence properties in the grid.
    /// </summary>
    /// <param name="ctrl">The control whose Font property will be used as the base.</param>
    /// <returns>A cached Font with FontStyle.Bold.</returns>
    /// <exception cref="ArgumentNullException">Thrown if ctrl is null.</exception>
    public static Font GetOccurrencePropFont(Control? ctrl)
    {
        if (ctrl == null)
        {
            throw new ArgumentNullException(nameof(ctrl));
        }
        // The base is the control's current Font, so a control whose font changes gets a different
        // cache entry.
        return GetCachedFont(ctrl.Font, FontStyle.Bold);
    }

    /// <summary>
    /// Gets a cached font styled as Italic for properties that are not available or cannot be edited.
    /// This provides visual feedback when values are unavailable or fail validation.
    /// </summary>
    /// <param name="ctrl">The control whose Font property will be used as the base.</param>
    /// <returns>A cached Font with FontStyle.Italic.</returns>
    /// <exception cref="ArgumentNullException">Thrown if ctrl is null.</exception>
    public static Font GetNotAvailableFont(Control? ctrl)
    {
        if (ctrl == null)
        {
            throw new ArgumentNullException(nameof(ctrl));
        }
        return GetCachedFont(ctrl.Font, FontStyle.Italic);
    }

    /// <summary>
    /// Gets a cached normal font without any style modifications.
    /// This is the default font style for regular items in the grid.
    /// </summary>
    /// <param name="ctrl">The control whose Font property will be used as the base.</param>
    /// <returns>A cached normal Font with no style applied.</returns>
    /// <exception cref="ArgumentNullException">Thrown if ctrl is null.</exception>
    public static Font GetFontNormal(Control? ctrl)
    {
        if (ctrl == null)
        {
            throw new ArgumentNullException(nameof(ctrl));
        }
        return GetCachedFont(ctrl.Font, FontStyle.Regular);
    }

    /// <summary>
    /// Gets a cached font styled as Bold + Underline for link items.
    /// This distinctive style helps users identify clickable link properties.
    /// </summary>
    /// <param name="ctrl">The control whose Font property will be used as the base.</param>
    /// <returns>A cached Font with FontStyle.Bold | FontStyle.Underline.</returns>
    /// <exception cref="ArgumentNullException">Thrown if ctrl is null.</exception>
    public static Font GetFontLink(Control? ctrl)
    {
        if (ctrl == null)
        {
            throw new ArgumentNullException(nameof(ctrl));
        }
        return GetCachedFont(ctrl.Font, FontStyle.Underline | FontStyle.Bold);
    }

    /// <summary>
    /// Gets a cached font styled as Bold for category labels.
    /// This makes category headers stand out from regular property items.
    /// </summary>
    /// <param name="ctrl">The control whose Font property will be used as the base.</param>
    /// <returns>A cached Font with FontStyle.Bold.</returns>
    /// <exception cref="ArgumentNullException">Thrown if ctrl is null.</exception>
    public static Font GetFontBold(Control? ctrl)
    {
        if (ctrl == null)
        {
            throw new ArgumentNullException(nameof(ctrl));
        }
        return GetCachedFont(ctrl.Font, FontStyle.Bold);
    }

    /// <summary>
    /// Gets a cached font styled as Strikeout for disabled properties.
    /// This indicates properties that cannot be modified in the current context.
    /// </summary>
    /// <param name="ctrl">The control whose Font property will be used as the base.</param>
    /// <returns>A cached Font with FontStyle.Strikeout.</returns>
    /// <exception cref="ArgumentNullException">Thrown if ctrl is null.</exception>
    public static Font GetFontDisabled(Control? ctrl)
    {
        if (ctrl == null)
        {
            throw new ArgumentNullException(nameof(ctrl));
        }
        return GetCachedFont(ctrl.Font, FontStyle.Strikeout);
    }

    /// <summary>
    /// Gets a cached font with custom style, supporting full FontStyle flags.
    /// Use this method for any font style not covered by the convenience methods above.
    /// </summary>
    /// <param name="ctrl">The control whose Font property will be used as the base.</param>
    /// <param name="fontStyle">The FontStyle flags to apply (supports combining: Bold | Italic | Underline | Strikeout).</param>
    /// <param name="emSize">Ignored - uses the control's font size instead to maintain consistency.</param>
    /// <returns>A cached Font with the specified style.</returns>
    /// <exception cref="ArgumentNullException">Thrown if ctrl is null.</exception>
    public static Font GetFont(Control? ctrl, FontStyle fontStyle, float emSize = 0)
    {
        if (ctrl == null)
        {
            throw new ArgumentNullException(nameof(ctrl));
        }
        // The emSize argument is not passed on; the control's font size is always used.
        return GetCachedFont(ctrl.Font, fontStyle);
    }

    /// <summary>
    /// Gets a cached font with custom style based on a base font, supporting full FontStyle flags.
    /// Use this method when you need to create variations of a specific base font.
    /// </summary>
    /// <param name="baseFont">The base font to build upon (family and size will be preserved).</param>
    /// <param name="fontStyle">The FontStyle flags to apply (supports combining: Bold | Italic | Underline | Strikeout).</param>
    /// <param name="emSize">Ignored - uses the base font's size instead to maintain consistency.</param>
    /// <returns>A cached Font with the specified style based on the base font.</returns>
    /// <exception cref="ArgumentNullException">Thrown if baseFont is null.</exception>
    public static Font GetFont(Font? baseFont, FontStyle fontStyle, float emSize = 0)
    {
        if (baseFont == null)
        {
            throw new ArgumentNullException(nameof(baseFont));
        }
        return GetCachedFont(baseFont, fontStyle);
    }

    // ═══════════════════════════════════════════════════════════════
    // CACHE MANAGEMENT
    // ═══════════════════════════════════════════════════════════════

    /// <summary>
    /// Invalidates all cached fonts and forces recreation on next access.
    /// Call this method whenever the theme changes to ensure fonts match new styling.
    /// </summary>
    public static void InvalidateCache()
    {
        lock (_lock)
        {
            // Fonts handed out earlier are still in use by controls, so they are not disposed
            // here (a control measuring a disposed font throws); the collector frees them.
            _fontCache.Clear();
            // Reset together with the cache so no stale base-font key survives invalidation.
            _lastBaseFontKey = null;
        }
    }

    /// <summary>
    /// Returns the number of currently cached fonts (for debugging and monitoring).
    /// </summary>
    /// <returns>The total number of fonts in the cache.</returns>
    public static int GetCacheSize()
    {
        lock (_lock)
        {
            return _fontCache.Count;
        }
    }

    // ═══════════════════════════════════════════════════════════════
    // PRIVATE FONT CREATION & CACHING
    // ═══════════════════════════════════════════════════════════════

    /// <summary>
    /// Retrieves a font from cache or creates it if not present.
    /// This is the core caching logic that prevents GDI+ resource exhaustion.
    /// </summary>
    /// <param name="baseFont">The base font to build upon.</param>
    /// <param name="fontStyle">The font style to apply.</param>
    /// <returns>A cached Font object, either from cache or newly created.</returns>
    private static Font GetCachedFont(Font baseFont, FontStyle fontStyle)
    {
        // Lookup and insertion happen under one lock so two threads cannot each create and cache a
        // font for the same key.
        lock (_lock)
        {
            // Generate cache key from font name + size + unit + character set + style
            string cacheKey = GenerateCacheKey(baseFont, fontStyle);

            // Return cached font if available
            if (_fontCache.TryGetValue(cacheKey, out var cachedFont))
            {
                // The cached Font is shared by all callers; disposing it would break every control
                // that uses the same key.
                return cachedFont;
            }

            // Create new font and cache it
            Font newFont = CreateFont(baseFont, fontStyle);
            _fontCache[cacheKey] = newFont;

            return newFont;
        }
    }

    /// <summary>
    /// Factory method for creating fonts without caching (used internally).
    /// This consolidates all Font object creation logic in one place.
    /// </summary>
    /// <param name="baseFont">The base font to build upon.</param>
    /// <param name="fontStyle">The font style to apply.</param>
    /// <param name="emSize">Font size (0 = use base font size).</param>
    /// <returns>A newly created Font object.</returns>
    private static Font CreateFont(Font baseFont, FontStyle fontStyle, float emSize = 0)
    {
        try
        {
            if (emSize == 0)
            {
                // Unit and GdiCharSet are copied so the new font measures the same as the base
                // font.
                return new Font(baseFont.FontFamily, baseFont.Size, fontStyle, baseFont.Unit, baseFont.GdiCharSet);
            }
            else
            {
                return new Font(baseFont.FontFamily, emSize, fontStyle, baseFont.Unit, baseFont.GdiCharSet);
            }
        }
        catch (ArgumentException)
        {
            // Fallback to normal style if font style combination is unsupported
            try
            {
                // When the style is not available for this family, Regular is returned, and it is
                // cached under the key for the requested style.
                return new Font(baseFont.FontFamily, baseFont.Size, FontStyle.Regular, baseFont.Unit, baseFont.GdiCharSet);
            }
            catch
            {
                // Last resort: use system default font
                return new Font(SystemFonts.DefaultFont.FontFamily, baseFont.Size, fontStyle);
            }
        }
    }

    /// <summary>
    /// Generates a unique cache key from font name, size, unit, character set and style.
    /// This ensures different font styles are cached separately.
    /// </summary>
    /// <param name="baseFont">The base font.</param>
    /// <param name="fontStyle">The font style.</param>
    /// <returns>A string key for cache lookups.</returns>
    private static string GenerateCacheKey(Font baseFont, FontStyle fontStyle)
    {
        // The key holds family name, size, unit, character set and style, so base fonts that
        // differ only in unit or character set get their own cached font. Example: "Segoe UI-9-Point-1-Bold".
        return $"{baseFont.FontFamily.Name}-{baseFont.Size}-{baseFont.Unit}-{baseFont.GdiCharSet}-{fontStyle}";
    }

    // ═══════════════════════════════════════════════════════════════
    // DEBUGGING & LOGGING
    // ═══════════════════════════════════════════════════════════════

    /// <summary>
    /// Logs font creation details for debugging purposes.
    /// </summary>
    /// <param name="font">The font to log.</param>
    private static void LogFont(Font? font)
    {
        if (font == null)
        {
            return;
        }

        try
        {
            var logBuilder = new StringBuilder();
            logBuilder.AppendLine("CREATE FONT:");
            logBuilder.AppendLine($"FontFamily: {font.FontFamily}");
            logBuilder.AppendLine($"Font: {font.Name}");
            logBuilder.AppendLine($"Size: {font.Size}");
            logBuilder.AppendLine($"Style: {font.Style}");
            logBuilder.AppendLine($"Height: {font.Height}");
            logBuilder.AppendLine($"Unit: {font.Unit}");
            logBuilder.AppendLine($"GdiCharSet: {font.GdiCharSet}");
            logBuilder.AppendLine("-----------------------------------------");

            // The folder is created before every append so logging works on first use.
            Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath)!);
            File.AppendAllText(LogFilePath, logBuilder.ToString() + Environment.NewLine);
        }
        catch
        {
            // Silently ignore logging errors
        }
    }
}
