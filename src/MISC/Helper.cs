namespace IPropertyGrid.MISC;

/// <summary>Auswertungen einer Zeile (ITPropertyCollection).</summary>
public static class Helper
{
    /// <summary>Verschiedene Werte der Einträge, die die Eigenschaft haben.</summary>
    public static List<string> DistinctIpropExpressions(ITPropertyCollection coll)
    {
        return coll.ITProperties.Where(x => x.Prop != null).Select(x => x.Value).Distinct().ToList();
    }

    /// <summary>Verschiedene Material- bzw. Darstellungsnamen.</summary>
    public static List<string> DistinctAssets(ITPropertyCollection coll) => Werte(coll);

    /// <summary>Verschiedene Massen.</summary>
    public static List<string> DistinctMassProps(ITPropertyCollection coll) => Werte(coll);

    private static List<string> Werte(ITPropertyCollection coll)
    {
        return coll.ITProperties.Where(x => x.Value != null).Select(x => x.Value).Distinct().ToList();
    }
}
