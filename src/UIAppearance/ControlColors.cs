namespace IPropertyGrid.UIAppearance;

using System.Drawing;

/// <summary>
/// Every property returns the Dunkel colour when Theme is Dunkel and the light colour otherwise, so
/// only two themes are distinguished.
/// </summary>
internal static class ControlColors
{
    /// <summary>
    /// Holds its own copy of the theme, separate from AppearanceManager.Theme, so both must be set
    /// for the colours to follow a theme change.
    /// </summary>
    private static AppearanceManager.InventorTheme _Theme;
    /// <summary>
    /// Gets or sets the current theme (Hell or Dunkel).
    /// Setting this does NOT invalidate the brush cache – call
    /// <c>PaintEventBrushes.</c>InvalidateCache() explicitly when needed.
    /// </summary>
    public static AppearanceManager.InventorTheme Theme
    {
        get => _Theme;
        set => _Theme = value;
    }

    /// <summary>
    /// Gets the color for the button caption text
    /// </summary>
    public static System.Drawing.Color ButtonTextColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.SurfaceLight;
            }
            return BasicColors.BackgroundDark;
        }
    }

    /// <summary>
    /// Gets the color for the enabled buttons background
    /// </summary>
    public static System.Drawing.Color ButtonBackgroundColorEnabled
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.SurfaceHighlight;
            }
            return BasicColors.SurfaceButton;
        }
    }

    /// <summary>
    /// Gets the color for the disabled buttons background
    /// </summary>
    public static System.Drawing.Color ButtonBackgroundColorDisabled
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.TextPrimary;
            }
            return BasicColors.TextMuted;
        }
    }

    /// <summary>
    /// Gets the color for the hoverable buttons background
    /// </summary>
    public static System.Drawing.Color ButtonBackgroundColorHover
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.SurfaceHighlight;
            }
            return BasicColors.SurfaceButton;
        }
    }

    /// <summary>
    /// Gets the color for the normal background
    /// </summary>
    public static System.Drawing.Color BackgroundColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.BackgroundDark;
            }
            return BasicColors.SurfaceLight;
        }
    }

    /// <summary>
    /// Gets the color for grid rows used for behind kind of separating individual columns
    /// </summary>
    public static System.Drawing.Color GridRowColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.BackgroundMedium;
            }
            return BasicColors.SurfaceLight;
        }
    }

    /// <summary>
    /// Gets the background color for hovered items
    /// </summary>
    public static System.Drawing.Color HoverBackColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.BackgroundHighlight;
            }
            return BasicColors.SurfaceWhite;
        }
    }

    public static System.Drawing.Color PanelBackColor // Background color for panels and buttons
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.BackgroundMedium;
            }
            return BasicColors.SurfaceLight;
        }
    }

    /// <summary>
    /// Gets the background color for disabled controls
    /// </summary>
    public static System.Drawing.Color DisabledBackColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.BackgroundDark;
            }
            return BasicColors.TextPrimary;
        }
    }

    /// <summary>
    /// Gets the background color of highlighted controls
    /// </summary>
    public static System.Drawing.Color HighlightBackColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.BackgroundHighlight;
            }
            return BasicColors.SurfaceHighlight;
        }
    }

    /// <summary>
    /// Gets the border color
    /// </summary>
    public static System.Drawing.Color BorderColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.BorderAccent;
            }
            return BasicColors.BorderSubtle;
        }
    }

    /// <summary>
    /// Gets the default text color for normal controls
    /// </summary>
    public static System.Drawing.Color NormalTextColor
    {
        get
        {
            if (Theme == AppearanceManager.InventorTheme.Dunkel)
            {
                return BasicColors.TextPrimary;
            }
            return BasicColors.TextMuted;
        }
    }

    /// <summary>Window background (form, panels, labels); the same as BackgroundColor.</summary>
    public static System.Drawing.Color WndBack => BackgroundColor;

    /// <summary>Window text colour; the same as NormalTextColor.</summary>
    public static System.Drawing.Color WndText => NormalTextColor;

    /// <summary>Background of input controls (combo boxes, check and radio buttons); the same as PanelBackColor.</summary>
    public static System.Drawing.Color CtrlBack => PanelBackColor;

    /// <summary>Higher-contrast text of the header labels; the same as ButtonTextColor.</summary>
    public static System.Drawing.Color WndTextMain => ButtonTextColor;

    /// <summary>Background of the property-name labels; the same as GridRowColor (every channel is at least 7, the row highlight subtracts 7).</summary>
    public static System.Drawing.Color WndAlternate => GridRowColor;

    /// <summary>
    /// Default category colour of a new configuration row. It is stored in the configuration file,
    /// so it does not depend on the theme.
    /// </summary>
    public static System.Drawing.Color Standardfarbe => BasicColors.TextMuted;

    /// <summary>
    /// Sets the style of a Syncfusion button.
    /// </summary>
    /// <param name="btn">The button to style.</param>
    internal static void SetSyncfusionButtonStyle(Syncfusion.WinForms.Controls.SfButton btn)
    {
        // Hover and focused states reuse the normal colours, so the button does not visibly change
        // on hover or focus.
        btn.Style.BackColor = PanelBackColor;
        btn.Style.ForeColor = ButtonTextColor;
        btn.Style.HoverBackColor = PanelBackColor;
        btn.Style.HoverForeColor = ButtonTextColor;
        btn.Style.FocusedBackColor = PanelBackColor;
        btn.Style.FocusedForeColor = ButtonTextColor;
        // Disabled buttons take the page background and the disabled colour as text, which makes
        // them blend into the panel.
        btn.Style.DisabledBackColor = BackgroundColor;
        btn.Style.DisabledForeColor = ButtonBackgroundColorDisabled;
    }
}
