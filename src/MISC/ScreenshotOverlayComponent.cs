using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IPropertyGrid.MISC;

/// <summary>
/// Legt während des Neuaufbaus ein Standbild des Ziel-Controls über dieses (eine PictureBox im
/// selben Parent an derselben Stelle), damit der Anwender kein Flackern sieht.
/// </summary>
public class ScreenshotOverlayComponent : Component
{
    private PictureBox pictureBox;

    /// <summary>Das abzudeckende Control (tlpProps).</summary>
    public Control TargetControl { get; set; }

    public bool IsVisible => pictureBox != null && pictureBox.Parent != null && pictureBox.Visible;

    /// <summary>Bild des Ziel-Controls aufnehmen und darüberlegen (nichts, wenn schon sichtbar).</summary>
    public void Show()
    {
        var target = TargetControl;
        if (IsVisible || target == null || target.IsDisposed || target.Parent == null
            || target.Width <= 0 || target.Height <= 0)
            return;

        Bitmap bmp = new Bitmap(target.Width, target.Height);
        try
        {
            target.DrawToBitmap(bmp, new Rectangle(Point.Empty, target.Size));
        }
        catch (Exception)
        {
            // Ohne Bild kein Overlay
            bmp.Dispose();
            return;
        }

        if (pictureBox == null)
            pictureBox = new PictureBox { SizeMode = PictureBoxSizeMode.Normal, Margin = Padding.Empty };
        pictureBox.Image?.Dispose();
        pictureBox.Image = bmp;
        pictureBox.BackColor = target.BackColor;
        pictureBox.Bounds = target.Bounds;
        target.Parent.Controls.Add(pictureBox);
        pictureBox.Visible = true;
        pictureBox.BringToFront();
        pictureBox.Update();
    }

    /// <summary>Standbild entfernen.</summary>
    public void Hide()
    {
        if (pictureBox == null)
            return;
        pictureBox.Parent?.Controls.Remove(pictureBox);
        pictureBox.Visible = false;
        pictureBox.Image?.Dispose();
        pictureBox.Image = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && pictureBox != null)
        {
            Hide();
            pictureBox.Dispose();
            pictureBox = null;
        }
        base.Dispose(disposing);
    }
}
