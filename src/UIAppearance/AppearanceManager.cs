namespace IPropertyGrid.UIAppearance
{
    using Inventor;

    /// <summary>
    /// Manager for UI appearance and theme management
    /// </summary>
    internal static class AppearanceManager
    {
        /// <summary>
        /// Available visual themes for the application
        /// </summary>
        public enum InventorTheme { Hell, Dunkel }

        /// <summary>
        /// Defaults to Hell, the first enum member, until Initialize runs.
        /// </summary>
        private static InventorTheme _theme;

        /// <summary>
        /// Gets or sets the current active theme
        /// </summary>
        public static InventorTheme Theme
        {
            get => _theme;
            set => _theme = value;
        }

        /// <summary>
        /// Initializes the appearance manager with the Inventor application instance
        /// </summary>
        /// <param name="oInventorApplication">The Inventor application instance</param>
        internal static void Initialize(Application oInventorApplication)
        {
            // Determine theme from Inventor's active theme
            Theme = oInventorApplication.ThemeManager.ActiveTheme.Name == "LightTheme"
                ? InventorTheme.Hell
                : InventorTheme.Dunkel;

            // Update control colors to match the theme
            ControlColors.Theme = Theme;

            // Invalidate brush cache so new colors take effect
            PaintEventBrushes.InvalidateCache();
            // Both caches are cleared after ControlColors.Theme is set, so the next brush or font
            // access is built from the new theme colours.
            PaintEventFonts.InvalidateCache();
        }
    }
}
