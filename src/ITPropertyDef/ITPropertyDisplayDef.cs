using Inventor;

namespace IPropertyGrid.ITPropertyDef;

/// <summary>
/// Datentyp einer Zeile der Konfiguration ("Datentyp": Text, Datum, Anzahl, Ja oder Nein und die
/// festen Zeilen Material, Darstellung, Masse, Dateiname, Dateipfad, Dateipfad&amp;Name).
/// </summary>
public enum DataTypeEnum
{
    TextProperty,
    NumProperty,
    URLProperty,
    BoolProperty,
    DateProperty,
    FullFilenameProperty,
    FilenameProperty,
    DirectoryProperty,
    MaterialProperty,
    AppearanceProperty,
    MassProperty
}

/// <summary>Ob eine Darstellung am Dokument oder am Exemplar gesetzt wird.</summary>
public enum AppearanceSource
{
    Document,
    Occurrence
}

/// <summary>
/// Eine Zeile der aktiven Konfiguration (eine Zeile der Konfigurationstabelle).
/// Die Objekte kommen aus Configuration.Import und werden von jedem Aufbau geteilt.
/// </summary>
public class ITPropertyDisplayDef
{
    /// <summary>Beschriftung der Zeile (Spalte "EigenschaftName").</summary>
    public string DialogLabelName { get; set; }

    public DataTypeEnum DataType { get; set; }

    /// <summary>Vorgabewerte (Spalte "Werte", durch '|' getrennt).</summary>
    public List<string> DefaultValues { get; set; } = new List<string>();

    /// <summary>Nur die Vorgabewerte sind erlaubt (Spalte "Fix").</summary>
    public bool Fix { get; set; }

    public bool ReadOnly { get; set; }

    /// <summary>Wert aus dem Dokument (Spalte "Datei").</summary>
    public bool FromDocument { get; set; }

    /// <summary>Wert aus dem Exemplar (Spalte "Exemplar").</summary>
    public bool FromOccurrence { get; set; }

    /// <summary>Spalte "Eindeutig".</summary>
    public bool Eindeutig { get; set; }

    /// <summary>System-Eigenschaft anstatt benutzer-definiert (Spalte "IstSystem").</summary>
    public bool IstSystem { get; set; }

    public bool IPT { get; set; } = true;
    public bool IAM { get; set; } = true;
    public bool IDWDWG { get; set; } = true;

    /// <summary>Farbe des Streifens am Zeilenanfang (Spalte "Farbe").</summary>
    public System.Drawing.Color Farbe { get; set; } = System.Drawing.Color.Transparent;

    /// <summary>Spalten IPT/IAM/IDWDWG: gilt die Zeile für diesen Dokumenttyp?</summary>
    public bool IsValidDocType(DocumentTypeEnum type)
    {
        switch (type)
        {
            case DocumentTypeEnum.kPartDocumentObject: return IPT;
            case DocumentTypeEnum.kAssemblyDocumentObject: return IAM;
            case DocumentTypeEnum.kDrawingDocumentObject: return IDWDWG;
            default: return true;
        }
    }

    /// <summary>
    /// Betrifft diese Zeile den Eintrag der Dateiliste? Ein Dokument nur bei Dateibezug,
    /// ein Exemplar nur bei Exemplarbezug oder wenn der Wert aus seinem Dokument kommt.
    /// </summary>
    public bool IsMatchingDocOrOccObject(object docOrOcc)
    {
        if (docOrOcc is ComponentOccurrence)
            return FromOccurrence || FromDocument;
        if (docOrOcc is Document)
            return FromDocument || !FromOccurrence;
        return true;
    }
}
