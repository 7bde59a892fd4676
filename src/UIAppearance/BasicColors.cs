namespace IPropertyGrid.UIAppearance
{
    using System.Drawing;


    /// <summary>
    /// Encapsulates the basic color palette for the iProperty Browser
    /// user control. Each color name corresponds to a visual UX role.
    /// </summary>
    internal static class BasicColors
    {
        // ══════════════════════════════════════════════════════════════
        // Backgrounds
        // ══════════════════════════════════════════════════════════════

        /// <summary>Surface for grid, lists, editors – Background bg-900</summary>
        public static System.Drawing.Color BackgroundDark => System.Drawing.Color.FromArgb(59, 68, 83); // #3b4453

        /// <summary>Category headers, nested sub-grids – Background bg-800</summary>
        public static System.Drawing.Color BackgroundMedium => System.Drawing.Color.FromArgb(69, 79, 97); // #454f61

        /// <summary>Hover highlight on list items – Background bg-600</summary>
        public static System.Drawing.Color BackgroundHighlight => System.Drawing.Color.FromArgb(100, 117, 142); // #64758e

        // ══════════════════════════════════════════════════════════════
        // Surfaces
        // ══════════════════════════════════════════════════════════════

        /// <summary>Default checkbox / toggle fill – Surface sf-800</summary>
        public static System.Drawing.Color SurfaceLight => System.Drawing.Color.FromArgb(245, 245, 245); // #F5F5F5

        /// <summary>Checkbox/toggle hover background – Surface sf-white</summary>
        public static System.Drawing.Color SurfaceWhite => System.Drawing.Color.FromArgb(255, 255, 255); // #FFFFFF

        /// <summary>Row highlight / active selection bg – Surface sf-700</summary>
        public static System.Drawing.Color SurfaceHighlight => System.Drawing.Color.FromArgb(158, 206, 255); // #9ECEFF

        /// <summary>Button background – Surface sf-400</summary>
        public static System.Drawing.Color SurfaceButton => System.Drawing.Color.FromArgb(8, 82, 161); // #0852a1

        // ══════════════════════════════════════════════════════════════
        // Borders
        // ══════════════════════════════════════════════════════════════

        /// <summary>Accent border on hover – Border bc-500</summary>
        public static System.Drawing.Color BorderAccent => System.Drawing.Color.FromArgb(188, 188, 0); // #bcbc00

        /// <summary>Subtle divider, gray border – Border bc-200</summary>
        public static System.Drawing.Color BorderSubtle => System.Drawing.Color.FromArgb(132, 132, 0); // #848400

        // ══════════════════════════════════════════════════════════════
        // Text
        // ══════════════════════════════════════════════════════════════

        /// <summary>Primary body text – Text t-gray-200</summary>
        public static System.Drawing.Color TextPrimary => System.Drawing.Color.FromArgb(211, 211, 211); // #D3D3D3

        /// <summary>Secondary text, clean state – Text t-gray-400</summary>
        public static System.Drawing.Color TextMuted => System.Drawing.Color.FromArgb(128, 128, 128); // #808080
    }
}
