namespace IPropertyGrid.UIAppearance
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides performance-optimized cached brushes for custom control painting.
    /// Creating new brush objects on every Paint event creates massive GDI+ overhead
    /// and exhausts the kernel GDI handle pool, leading to silent UI corruption.
    /// This class caches brushes globally and reuses them across all painting operations.
    /// </summary>
    internal static class PaintEventBrushes
    {
        /// <summary>
        /// One lock guards every brush and its colour field, so a check-and-recreate sequence
        /// cannot interleave with InvalidateCache.
        /// </summary>
        private static readonly object _lock = new object();

        // ═══════════════════════════════════════════════════════════════
        // Text Brushes
        // ═══════════════════════════════════════════════════════════════
        private static SolidBrush? _brushTextDisabled;
        private static SolidBrush? _brushTextNormal;
        private static SolidBrush? _brushTextWarning;
        private static SolidBrush? _brushTextHighlighted;

        // ═══════════════════════════════════════════════════════════════
        // Background Brushes
        // ═══════════════════════════════════════════════════════════════
        private static SolidBrush? _brushBackgrDisabled;
        private static SolidBrush? _brushBackgrNormal;
        private static SolidBrush? _brushBackgrHighlighted;

        // ═══════════════════════════════════════════════════════════════
        // Cached Color References (to detect when recreation is needed)
        // ═══════════════════════════════════════════════════════════════
        private static System.Nullable<System.Drawing.Color> _lastTextDisabledColor;
        private static System.Nullable<System.Drawing.Color> _lastTextNormalColor;
        private static System.Nullable<System.Drawing.Color> _lastTextWarningColor;
        private static System.Nullable<System.Drawing.Color> _lastTextHighlightedColor;
        private static System.Nullable<System.Drawing.Color> _lastBackgrDisabledColor;
        private static System.Nullable<System.Drawing.Color> _lastBackgrNormalColor;
        private static System.Nullable<System.Drawing.Color> _lastBackgrHighlightedColor;

        /// <summary>
        /// Initializes the cache with automatic cleanup on process exit.
        /// </summary>
        static PaintEventBrushes()
        {
            // Register cleanup handler to ensure brushes are disposed on process exit
            System.AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
        }

        /// <summary>
        /// Handles application shutdown to cleanup GDI+ resources.
        /// </summary>
        private static void OnProcessExit(object? sender, System.EventArgs e)
        {
            // Runs on process exit without taking the lock.
            DisposeAllBrushes();
        }

        // ═══════════════════════════════════════════════════════════════
        // TEXT PAINTING BRUSHES
        // ═══════════════════════════════════════════════════════════════

        /// <summary>
        /// Gets a cached brush for painting disabled/inactive text.
        /// Color is determined by current theme settings.
        /// </summary>
        public static System.Drawing.Brush PaintingBrushDisabled
        {
            get
            {
                lock (_lock)
                {
                    System.Drawing.Color newColor = IPropertyGrid.UIAppearance.ControlColors.ButtonBackgroundColorDisabled;

                    // A brush is rebuilt when it is missing or its colour changed, so a theme
                    // switch takes effect even without InvalidateCache.
                    if (_brushTextDisabled == null ||
                        _lastTextDisabledColor == null ||
                        _lastTextDisabledColor.Value != newColor)
                    {
                        // The old brush is disposed before it is replaced; a caller still holding
                        // the previous reference would then paint with a disposed brush.
                        _brushTextDisabled?.Dispose();
                        _brushTextDisabled = new SolidBrush(newColor);
                        _lastTextDisabledColor = newColor;
                    }

                    // The returned brush is owned by this cache; callers must not dispose it.
                    return _brushTextDisabled;
                }
            }
        }

        /// <summary>
        /// Gets a cached brush for painting normal text.
        /// Color is determined by current theme settings.
        /// </summary>
        public static System.Drawing.Brush PaintingBrushNormal
        {
            get
            {
                lock (_lock)
                {
                    System.Drawing.Color newColor = IPropertyGrid.UIAppearance.ControlColors.ButtonTextColor;

                    if (_brushTextNormal == null ||
                        _lastTextNormalColor == null ||
                        _lastTextNormalColor.Value != newColor)
                    {
                        _brushTextNormal?.Dispose();
                        _brushTextNormal = new SolidBrush(newColor);
                        _lastTextNormalColor = newColor;
                    }

                    return _brushTextNormal;
                }
            }
        }

        /// <summary>
        /// Gets a cached brush for painting warning text (typically red).
        /// </summary>
        public static System.Drawing.Brush PaintingBrushWarning
        {
            get
            {
                lock (_lock)
                {
                    // The colour is constant, so after creation this brush is only recreated once
                    // its colour field is cleared.
                    System.Drawing.Color newColor = System.Drawing.Color.Red;

                    if (_brushTextWarning == null ||
                        _lastTextWarningColor == null ||
                        _lastTextWarningColor.Value != newColor)
                    {
                        _brushTextWarning?.Dispose();
                        _brushTextWarning = new SolidBrush(newColor);
                        _lastTextWarningColor = newColor;
                    }

                    return _brushTextWarning;
                }
            }
        }

        /// <summary>
        /// Gets a cached brush for painting highlighted/accent text.
        /// Color is determined by current theme settings.
        /// </summary>
        public static System.Drawing.Brush PaintingBrushHighlighted
        {
            get
            {
                lock (_lock)
                {
                    System.Drawing.Color newColor = IPropertyGrid.UIAppearance.ControlColors.ButtonBackgroundColorHover;

                    if (_brushTextHighlighted == null ||
                        _lastTextHighlightedColor == null ||
                        _lastTextHighlightedColor.Value != newColor)
                    {
                        _brushTextHighlighted?.Dispose();
                        _brushTextHighlighted = new SolidBrush(newColor);
                        _lastTextHighlightedColor = newColor;
                    }

                    return _brushTextHighlighted;
                }
            }
        }

        // ═══════════════════════════════════════════════════════════════
        // BACKGROUND COLOR BRUSHES
        // ═══════════════════════════════════════════════════════════════

        /// <summary>
        /// Gets a cached brush for painting disabled/inactive backgrounds.
        /// Color is determined by current theme settings.
        /// </summary>
        public static System.Drawing.Brush BackgrDisabled
        {
            get
            {
                lock (_lock)
                {
                    System.Drawing.Color newColor = IPropertyGrid.UIAppearance.ControlColors.DisabledBackColor;

                    if (_brushBackgrDisabled == null ||
                        _lastBackgrDisabledColor == null ||
                        _lastBackgrDisabledColor.Value != newColor)
                    {
                        _brushBackgrDisabled?.Dispose();
                        _brushBackgrDisabled = new SolidBrush(newColor);
                        _lastBackgrDisabledColor = newColor;
                    }

                    return _brushBackgrDisabled;
                }
            }
        }

        /// <summary>
        /// Gets a cached brush for painting normal backgrounds.
        /// Color is determined by current theme settings.
        /// </summary>
        public static System.Drawing.Brush BackgrNormal
        {
            get
            {
                lock (_lock)
                {
                    System.Drawing.Color newColor = IPropertyGrid.UIAppearance.ControlColors.PanelBackColor;

                    if (_brushBackgrNormal == null ||
                        _lastBackgrNormalColor == null ||
                        _lastBackgrNormalColor.Value != newColor)
                    {
                        _brushBackgrNormal?.Dispose();
                        _brushBackgrNormal = new SolidBrush(newColor);
                        _lastBackgrNormalColor = newColor;
                    }

                    return _brushBackgrNormal;
                }
            }
        }

        /// <summary>
        /// Gets a cached brush for painting highlighted/hover backgrounds.
        /// Color is determined by current theme settings.
        /// </summary>
        public static System.Drawing.Brush BackgrHighlighted
        {
            get
            {
                lock (_lock)
                {
                    System.Drawing.Color newColor = IPropertyGrid.UIAppearance.ControlColors.HighlightBackColor;

                    if (_brushBackgrHighlighted == null ||
                        _lastBackgrHighlightedColor == null ||
                        _lastBackgrHighlightedColor.Value != newColor)
                    {
                        _brushBackgrHighlighted?.Dispose();
                        _brushBackgrHighlighted = new SolidBrush(newColor);
                        _lastBackgrHighlightedColor = newColor;
                    }

                    return _brushBackgrHighlighted;
                }
            }
        }

        // ═══════════════════════════════════════════════════════════════
        // CACHE MANAGEMENT
        // ═══════════════════════════════════════════════════════════════

        /// <summary>
        /// Invalidates all cached brushes to force recreation with current theme colors.
        /// Call this method whenever the theme changes.
        /// </summary>
        public static void InvalidateCache()
        {
            lock (_lock)
            {
                // Brushes are disposed before the colour fields are reset, all under the lock, so
                // no getter sees a disposed brush with a matching colour.
                DisposeAllBrushes();

                // Reset color tracking
                _lastTextDisabledColor = null;
                _lastTextNormalColor = null;
                _lastTextWarningColor = null;
                _lastTextHighlightedColor = null;
                _lastBackgrDisabledColor = null;
                _lastBackgrNormalColor = null;
                _lastBackgrHighlightedColor = null;
            }
        }

        /// <summary>
        /// Disposes all cached brush objects to free GDI+ resources.
        /// </summary>
        private static void DisposeAllBrushes()
        {
            _brushTextDisabled?.Dispose();
            _brushTextDisabled = null;

            _brushTextNormal?.Dispose();
            _brushTextNormal = null;

            _brushTextWarning?.Dispose();
            _brushTextWarning = null;

            _brushTextHighlighted?.Dispose();
            _brushTextHighlighted = null;

            _brushBackgrDisabled?.Dispose();
            _brushBackgrDisabled = null;

            _brushBackgrNormal?.Dispose();
            _brushBackgrNormal = null;

            _brushBackgrHighlighted?.Dispose();
            _brushBackgrHighlighted = null;
        }
    }
}
