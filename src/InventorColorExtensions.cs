using Inventor;
using System.Drawing;
using System.Windows.Forms;

namespace IPropertyGrid;

/// <summary>
/// Provides extension methods for creating Inventor Color objects with predefined
/// colors commonly used in the Inventor environment. This static class helps ensure
/// visual consistency across Inventor plugins and customizations.
/// </summary>
public static class InventorColorExtensions
{
    /// <summary>
    /// Creates an Inventor Color object from a Windows System.Drawing.Color.
    /// This is a convenience method that converts between Windows and Inventor color systems.
    /// </summary>
    /// <param name="transObjects">The transient object manager from Inventor</param>
    /// <param name="windowsColor">The Windows color to convert</param>
    /// <param name="opacity">The opacity/transparency level (0.0-1.0, default is 0.25)</param>
    /// <returns>An Inventor Color object with the specified RGB values and opacity</returns>
    public static Inventor.Color CreateColor(this Inventor.TransientObjects transObjects, System.Drawing.Color windowsColor, double opacity = 0.25)
    {
        // The Windows alpha channel is ignored here; opacity comes only from the parameter, so a
        // semi-transparent System.Drawing.Color still yields the given opacity.
        return transObjects.CreateColorFromRGBO(windowsColor.R, windowsColor.G, windowsColor.B, opacity);
    }

    /// <summary>
    /// Defines predefined color options that can be used in the Inventor environment.
    /// These colors are optimized for visibility in Inventor's interface.
    /// </summary>
    public enum ColorRGBO
    {
        /// <summary>
        /// The member names are used as they stand in the palette switch below; any value outside
        /// these four falls through to the black fallback branch.
        /// </summary>
        Rot,
        Gelb,
        Blau,
        Weiss
    }

    /// <summary>
    /// Creates an Inventor Color object from one of the predefined ColorRGBO enumeration values.
    /// This method uses common color values that work well in the Inventor environment.
    /// </summary>
    /// <param name="transObjects">The transient object manager from Inventor</param>
    /// <param name="rgbo">The predefined color to use</param>
    /// <returns>An Inventor Color object matching the specified predefined color</returns>
    /// <remarks>
    /// Displays an error message box if an unknown color value is provided.
    /// </remarks>
    public static Inventor.Color CreateColorFromRGBO(this Inventor.TransientObjects transObjects, ColorRGBO rgbo)
    {
        Inventor.Color color;

        // Blau, Gelb and Rot use opacity 0.25, Weiss uses 0.5, so white stays more visible against
        // the model.
        if (rgbo == ColorRGBO.Blau)
        {
            // #0094FF
            color = transObjects.CreateColor(0, 148, 255, 0.25);
        }
        else if (rgbo == ColorRGBO.Gelb)
        {
            // #FFD800
            color = transObjects.CreateColor(255, 216, 0, 0.25);
        }
        else if (rgbo == ColorRGBO.Rot)
        {
            // #FF0000
            color = transObjects.CreateColor(255, 0, 0, 0.25);
        }
        else if (rgbo == ColorRGBO.Weiss)
        {
            // #F0F0F0
            color = transObjects.CreateColor(240, 240, 240, 0.5);
        }
        else
        {
            // #000000
            color = transObjects.CreateColor(0, 0, 0, 1);
            // The fallback still returns a fully opaque black colour after the message box, so
            // callers always receive a usable Color.
            MessageBox.Show("Unbekannte Farbe " + rgbo);
        }

        return color;
    }

    /// <summary>
    /// Creates an Inventor Color object from RGBO (Red-Green-Blue-Opacity) values.
    /// This method provides direct control over the RGB color components and opacity.
    /// </summary>
    /// <param name="transObjects">The transient object manager from Inventor</param>
    /// <param name="R">The red component (0-255)</param>
    /// <param name="G">The green component (0-255)</param>
    /// <param name="B">The blue component (0-255)</param>
    /// <param name="O">The opacity/transparency level (0.0-1.0)</param>
    /// <returns>An Inventor Color object with the specified RGBO values</returns>
    public static Inventor.Color CreateColorFromRGBO(this Inventor.TransientObjects transObjects, byte R, byte G, byte B, double O)
    {
        // This overload and the enum overload share one name; passing byte values selects this
        // one.
        return transObjects.CreateColor(R, G, B, O);
    }

    /// <summary>
    /// Creates an Inventor Color object from a Windows Color.
    /// This method provides direct conversion between Windows and Inventor color formats.
    /// </summary>
    /// <param name="transObjects">The transient object manager from Inventor</param>
    /// <param name="color">The Windows color to convert</param>
    /// <returns>An Inventor Color object preserving the original RGB and alpha values</returns>
    public static Inventor.Color CreateColorFromRGBO(this Inventor.TransientObjects transObjects, System.Drawing.Color color)
    {
        // Alpha is scaled from 0..255 to 0..1, for example A = 128 gives 128 / 255 ≈ 0.502
        // opacity.
        return transObjects.CreateColor(color.R, color.G, color.B, color.A / 255d);
    }
}
