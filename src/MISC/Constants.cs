namespace IPropertyGrid.MISC;

/// <summary>Feste Texte, die die Listen und Eingabefelder verwenden.</summary>
public static class Constants
{
    /// <summary>Erster Eintrag der Dateiliste bei Mehrfachauswahl.</summary>
    public const string _GESAMTE_AUSWAHL_ = "Gesamte Auswahl";

    /// <summary>Platzhalter für verschiedene Werte; wird nie geschrieben.</summary>
    public const string _VERSCHIEDEN_ = "verschieden";

    /// <summary>Eintrag für Einträge ohne diese Eigenschaft.</summary>
    public const string _NICHT_VORHANDEN_ = "nicht vorhanden";
}
