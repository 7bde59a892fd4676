using System.Windows.Forms;

namespace IPropertyGrid;

internal static class Program
{
    /// <summary>
    /// Eigenständiger Start: Form1() verbindet sich selbst mit dem laufenden Inventor.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new Form1());
    }
}
