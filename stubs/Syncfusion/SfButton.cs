// Stand-in for Syncfusion.WinForms.Controls.SfButton (Syncfusion Essential Studio for WinForms) and its
// ButtonVisualStyle: a Button that paints itself with the colours and images of its Style.
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.WinForms.Controls.Styles;

namespace Syncfusion.WinForms.Controls
{
    public class SfButton : Button
    {
        private bool hover;
        private Size imageSize;
        private ImageLayout imageLayout = ImageLayout.None;

        public SfButton() { Style = new ButtonVisualStyle(this); }

        /// <summary>Colours and images of the states normal, hover, focused and disabled.</summary>
        public ButtonVisualStyle Style { get; }

        /// <summary>Size the image is drawn at; empty means the image's own size.</summary>
        public Size ImageSize { get => imageSize; set { imageSize = value; Invalidate(); } }

        /// <summary>Stretch and Zoom fill the button; the other values place the image by ImageAlign.</summary>
        public ImageLayout ImageLayout { get => imageLayout; set { imageLayout = value; Invalidate(); } }

        protected override void OnMouseEnter(System.EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(System.EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var s = base.GetPreferredSize(proposedSize);
            var img = ImageSize.IsEmpty ? Style.Image?.Size ?? Size.Empty : ImageSize;
            return new Size(System.Math.Max(s.Width, img.Width + Padding.Horizontal + 4), System.Math.Max(s.Height, img.Height + Padding.Vertical + 4));
        }

        private static Color First(Color a, Color b, Color c) => !a.IsEmpty ? a : !b.IsEmpty ? b : c;

        protected override void OnPaint(PaintEventArgs e)
        {
            var st = Style;
            Color back, fore;
            if (!Enabled)
            {
                back = First(st.DisabledBackColor, st.BackColor, BackColor);
                fore = First(st.DisabledForeColor, Color.Empty, SystemColors.GrayText);
            }
            else if (hover)
            {
                back = First(st.HoverBackColor, st.BackColor, BackColor);
                fore = First(st.HoverForeColor, st.ForeColor, ForeColor);
            }
            else if (Focused)
            {
                back = First(st.FocusedBackColor, st.BackColor, BackColor);
                fore = First(st.FocusedForeColor, st.ForeColor, ForeColor);
            }
            else
            {
                back = First(st.BackColor, Color.Empty, BackColor);
                fore = First(st.ForeColor, Color.Empty, ForeColor);
            }
            var g = e.Graphics;
            using (var b = new SolidBrush(back)) g.FillRectangle(b, ClientRectangle);
            if (FlatStyle != FlatStyle.Flat || FlatAppearance.BorderSize > 0)
                ControlPaint.DrawBorder(g, ClientRectangle, FlatAppearance.BorderColor.IsEmpty ? SystemColors.ControlDark : FlatAppearance.BorderColor, ButtonBorderStyle.Solid);

            var inner = Rectangle.Inflate(ClientRectangle, -2, -2);
            inner = new Rectangle(inner.X + Padding.Left, inner.Y + Padding.Top, inner.Width - Padding.Horizontal, inner.Height - Padding.Vertical);
            var img = Enabled ? st.Image ?? Image : st.DisabledImage ?? st.Image ?? Image;
            if (img != null)
            {
                var size = ImageSize.IsEmpty ? img.Size : ImageSize;
                Rectangle r;
                if (ImageLayout == ImageLayout.Stretch || ImageLayout == ImageLayout.Zoom) r = ClientRectangle;
                else
                {
                    var a = (int)ImageAlign;
                    int x = (a & 0x111) != 0 ? inner.Left : (a & 0x222) != 0 ? inner.Left + (inner.Width - size.Width) / 2 : inner.Right - size.Width;
                    int y = a <= 0x4 ? inner.Top : a <= 0x40 ? inner.Top + (inner.Height - size.Height) / 2 : inner.Bottom - size.Height;
                    r = new Rectangle(new Point(x, y), size);
                }
                if (!Enabled && st.DisabledImage == null)
                    using (var grey = new Bitmap(img, r.Size)) ControlPaint.DrawImageDisabled(g, grey, r.X, r.Y, back);
                else g.DrawImage(img, r);
            }
            TextRenderer.DrawText(g, Text, Font, inner, fore, TextFormat(TextAlign) | TextFormatFlags.WordBreak);
        }

        private static TextFormatFlags TextFormat(ContentAlignment a)
        {
            var f = ((int)a & 0x111) != 0 ? TextFormatFlags.Left : ((int)a & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Right;
            return f | ((int)a <= 0x4 ? TextFormatFlags.Top : (int)a <= 0x40 ? TextFormatFlags.VerticalCenter : TextFormatFlags.Bottom);
        }
    }
}

namespace Syncfusion.WinForms.Controls.Styles
{
    /// <summary>Visual style of an SfButton; every change repaints the button.</summary>
    public class ButtonVisualStyle
    {
        private readonly Control owner;
        private Color backColor, foreColor, hoverBackColor, hoverForeColor, focusedBackColor, focusedForeColor, disabledBackColor, disabledForeColor;
        private Image image, disabledImage;

        internal ButtonVisualStyle(Control owner) { this.owner = owner; }

        private void Set<T>(ref T field, T value) { field = value; owner.Invalidate(); }

        public Color BackColor { get => backColor; set => Set(ref backColor, value); }
        public Color ForeColor { get => foreColor; set => Set(ref foreColor, value); }
        public Color HoverBackColor { get => hoverBackColor; set => Set(ref hoverBackColor, value); }
        public Color HoverForeColor { get => hoverForeColor; set => Set(ref hoverForeColor, value); }
        public Color FocusedBackColor { get => focusedBackColor; set => Set(ref focusedBackColor, value); }
        public Color FocusedForeColor { get => focusedForeColor; set => Set(ref focusedForeColor, value); }
        public Color DisabledBackColor { get => disabledBackColor; set => Set(ref disabledBackColor, value); }
        public Color DisabledForeColor { get => disabledForeColor; set => Set(ref disabledForeColor, value); }
        public Image Image { get => image; set => Set(ref image, value); }
        public Image DisabledImage { get => disabledImage; set => Set(ref disabledImage, value); }
    }
}
