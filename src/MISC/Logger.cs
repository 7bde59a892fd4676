using Inventor;
using System.IO;

namespace IPropertyGrid.MISC;

/// <summary>
/// Diagnoseprotokoll in %LocalAppData%\ITiPropertyBrowser. Wird auch aus Threadpool-Threads
/// aufgerufen, darum unter einer Sperre.
/// </summary>
public static class Logger
{
    private static readonly object _lock = new object();

    public static string LogFolder { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ITiPropertyBrowser");

    public static string LogFile => Path.Combine(LogFolder, "iPropertyBrowser.log");

    public static void WriteLine(string text)
    {
        try
        {
            lock (_lock)
            {
                Directory.CreateDirectory(LogFolder);
                System.IO.File.AppendAllText(LogFile, $"{DateTime.Now:HH:mm:ss.fff} [{Environment.CurrentManagedThreadId}] {text}{Environment.NewLine}");
            }
        }
        catch (Exception)
        {
            // Protokoll darf nie den Ablauf stören
        }
    }

    /// <summary>
    /// Ruft eine Funktion für den Diagnoseeintrag auf und liefert statt einer Ausnahme einen
    /// Fehlertext.
    /// </summary>
    public static string Safe(Func<string> f)
    {
        try { return f() ?? "<null>"; }
        catch (Exception ex) { return "<Fehler: " + ex.GetType().Name + ">"; }
    }

    /// <summary>
    /// Prüft für die erste Zeile eines Aufbaus, ob jedes Dokument der Zeile noch unter seinem
    /// Namen geöffnet ist, und protokolliert die Abweichungen. Liefert die Anzahl der Abweichungen.
    /// </summary>
    public static int CheckFileConsistency(Inventor.Application app, ITPropertyCollection coll, int passId)
    {
        int abweichungen = 0;
        foreach (var item in coll.ITProperties)
        {
            var doc = (item.DocFromOcc ?? item.DocOrOcc) as Document;
            if (doc == null)
                continue;
            string name = Safe(() => doc.FullDocumentName);
            try
            {
                if (!ReferenceEquals(app.Documents.ItemByName[doc.FullDocumentName], doc))
                {
                    abweichungen++;
                    WriteLine($"#{passId} DATEIKONSISTENZ: \"{name}\" ist unter diesem Namen ein anderes Dokument");
                }
            }
            catch (Exception ex)
            {
                abweichungen++;
                WriteLine($"#{passId} DATEIKONSISTENZ: \"{name}\" nicht geöffnet ({ex.GetType().Name})");
            }
        }
        return abweichungen;
    }
}
