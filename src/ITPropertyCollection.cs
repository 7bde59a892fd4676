using IPropertyGrid.ITPropertyDef;

namespace IPropertyGrid;

/// <summary>Woher der Wert eines Eintrags stammt.</summary>
public enum PropType
{
    DocumentProperty,
    OccurrenceProperty,
    VirtualComponentProperty,
    WeldsComponentDefinition,
    PromptFromDrawingSheet
}

/// <summary>
/// Ein Eintrag einer Zeile: die Eigenschaft eines ausgewählten Dokuments oder Exemplars.
/// </summary>
public class ITProperty
{
    /// <summary>Das Dokument oder Exemplar, in das geschrieben wird.</summary>
    public object DocOrOcc { get; set; }

    /// <summary>Das Dokument hinter einem Exemplar (sonst null).</summary>
    public object DocFromOcc { get; set; }

    /// <summary>
    /// Die Eigenschaft (Inventor.Property, ein Asset, ein Textfeld ...); null, wenn dieser Eintrag
    /// die Eigenschaft nicht hat.
    /// </summary>
    public object Prop { get; set; }

    public PropType PropType { get; set; }

    /// <summary>Angezeigter Wert dieses Eintrags; null, wenn Prop null ist.</summary>
    public string Value { get; set; }
}

/// <summary>
/// Eine Zeile des Grids: eine Eigenschaft über alle ausgewählten Dokumente bzw. Exemplare.
/// </summary>
public class ITPropertyCollection
{
    public ITPropertyCollection(ITPropertyDisplayDef def)
    {
        ITPropertyDisplayDef = def;
    }

    public ITPropertyDisplayDef ITPropertyDisplayDef { get; }

    public List<ITProperty> ITProperties { get; } = new List<ITProperty>();

    public AppearanceSource AppearanceSource { get; set; } = AppearanceSource.Document;
}
