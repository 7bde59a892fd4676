using Inventor;

namespace IPropertyGrid;

/// <summary>
/// Wissen über die iProperties: die Einträge der Dialogbox "iProperties" (Registerkarten Übersicht,
/// Projekt, Status) mit ihrem internen Namen und Eigenschaftensatz, und die PropIds der
/// Standardeigenschaften.
/// </summary>
public static class PropertiesIO
{
    public const string ZUSAMMENFASSUNG = "Inventor Summary Information";
    public const string DOKUMENTZUSAMMENFASSUNG = "Inventor Document Summary Information";
    public const string KONSTRUKTIONSVERFOLGUNG = "Design Tracking Properties";
    public const string BENUTZERDEFINIERT = "Inventor User Defined Properties";

    /// <summary>Eine Beschriftung der Dialogbox und die Eigenschaft dahinter.</summary>
    public class DialogLabelToInternalName
    {
        public DialogLabelToInternalName(string dialogLabel, string internalName, string propertySetName)
        {
            DialogLabel = dialogLabel;
            InternalName = internalName;
            PropertySetName = propertySetName;
        }

        public string DialogLabel { get; }
        public string InternalName { get; }
        public string PropertySetName { get; }
    }

    private static DialogLabelToInternalName E(string label, string name, string satz) => new DialogLabelToInternalName(label, name, satz);

    public static IEnumerable<DialogLabelToInternalName> TabÜbersicht { get; } = new[]
    {
        E("Titel", "Title", ZUSAMMENFASSUNG),
        E("Betreff", "Subject", ZUSAMMENFASSUNG),
        E("Autor", "Author", ZUSAMMENFASSUNG),
        E("Manager", "Manager", DOKUMENTZUSAMMENFASSUNG),
        E("Firma", "Company", DOKUMENTZUSAMMENFASSUNG),
        E("Kategorie", "Category", DOKUMENTZUSAMMENFASSUNG),
        E("Stichwörter", "Keywords", ZUSAMMENFASSUNG),
        E("Kommentare", "Comments", ZUSAMMENFASSUNG),
    };

    // "Ort" (Speicherort der Datei) ist keine Eigenschaft und fehlt darum.
    public static IEnumerable<DialogLabelToInternalName> TabProjekt { get; } = new[]
    {
        E("Bauteilnummer", "Part Number", KONSTRUKTIONSVERFOLGUNG),
        E("Bestandsnummer", "Stock Number", KONSTRUKTIONSVERFOLGUNG),
        E("Beschreibung", "Description", KONSTRUKTIONSVERFOLGUNG),
        E("Revisionsnummer", "Revision Number", ZUSAMMENFASSUNG),
        E("Projekt", "Project", KONSTRUKTIONSVERFOLGUNG),
        E("Konstrukteur", "Designer", KONSTRUKTIONSVERFOLGUNG),
        E("Ingenieur", "Engineer", KONSTRUKTIONSVERFOLGUNG),
        E("Autorisiert von", "Authority", KONSTRUKTIONSVERFOLGUNG),
        E("Kostenstelle", "Cost Center", KONSTRUKTIONSVERFOLGUNG),
        E("Geschätzte Kosten", "Cost", KONSTRUKTIONSVERFOLGUNG),
        E("Erstellungsdatum", "Creation Time", KONSTRUKTIONSVERFOLGUNG),
        E("Lieferant", "Vendor", KONSTRUKTIONSVERFOLGUNG),
        E("WEB-Link", "Catalog Web Link", KONSTRUKTIONSVERFOLGUNG),
    };

    // "Bauteilnummer" steht auch auf dieser Registerkarte, ist aber schon unter Projekt aufgeführt.
    public static IEnumerable<DialogLabelToInternalName> TabStatus { get; } = new[]
    {
        E("Status", "User Status", KONSTRUKTIONSVERFOLGUNG),
        E("Geprüft von", "Checked By", KONSTRUKTIONSVERFOLGUNG),
        E("Prüfdatum", "Date Checked", KONSTRUKTIONSVERFOLGUNG),
        E("Konstruktion genehmigt von", "Engr Approved By", KONSTRUKTIONSVERFOLGUNG),
        E("Genehmigungsdatum Konstruktion", "Engr Date Approved", KONSTRUKTIONSVERFOLGUNG),
        E("Fertigung genehmigt von", "Mfg Approved By", KONSTRUKTIONSVERFOLGUNG),
        E("Genehmigungsdatum Fertigung", "Mfg Date Approved", KONSTRUKTIONSVERFOLGUNG),
    };

    private static IEnumerable<DialogLabelToInternalName> Alle => TabÜbersicht.Concat(TabProjekt).Concat(TabStatus);

    /// <summary>Interner Name → PropId der Standardeigenschaften.</summary>
    public static Dictionary<string, int> IdCache { get; } = new Dictionary<string, int>();

    /// <summary>Füllt IdCache aus den drei Standard-Eigenschaftensätzen des Dokuments.</summary>
    public static void InitializeIdCache(Document doc)
    {
        foreach (PropertySet satz in doc.PropertySets)
        {
            if (satz.Name != ZUSAMMENFASSUNG && satz.Name != DOKUMENTZUSAMMENFASSUNG && satz.Name != KONSTRUKTIONSVERFOLGUNG)
                continue;
            foreach (Property p in satz)
                IdCache[p.Name] = p.PropId;
        }
    }

    /// <summary>
    /// Beschriftung der Dialogbox zum internen Namen ("" wenn keine); isSystemProp: der Name ist
    /// eine Standardeigenschaft (der Dialogbox oder des IdCache).
    /// </summary>
    public static string GetDialogLabelFromInternalName(string name, out bool isSystemProp)
    {
        var e = Alle.FirstOrDefault(x => x.InternalName == name);
        isSystemProp = e != null || (name != null && IdCache.ContainsKey(name));
        return e?.DialogLabel ?? string.Empty;
    }

    /// <summary>Interner Name zur Beschriftung der Dialogbox ("" wenn unbekannt).</summary>
    public static string GetInternalIpropName(string dialogLabel)
    {
        return Alle.FirstOrDefault(x => x.DialogLabel == dialogLabel)?.InternalName ?? string.Empty;
    }

    /// <summary>Eintrag zu einer Beschriftung oder einem internen Namen; null = benutzerdefiniert.</summary>
    internal static DialogLabelToInternalName Suche(string name)
    {
        return Alle.FirstOrDefault(x => x.DialogLabel == name) ?? Alle.FirstOrDefault(x => x.InternalName == name);
    }
}
