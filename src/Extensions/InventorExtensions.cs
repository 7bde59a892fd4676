using Inventor;

namespace IPropertyGrid.Extensions;

/// <summary>Erweiterungen für Inventor-Objekte.</summary>
public static class InventorExtensions
{
    /// <summary>Die ausgewählten Exemplare; mit ohneUnterdrückte ohne die unterdrückten.</summary>
    public static List<ComponentOccurrence> FilterOccurrences(this SelectSet selectSet, bool ohneUnterdrückte)
    {
        return selectSet.OfType<ComponentOccurrence>().Where(o => !(ohneUnterdrückte && o.Suppressed)).ToList();
    }

    /// <summary>Die ausgewählten Zeichnungsansichten.</summary>
    public static List<DrawingView> FilterDrawingViews(this SelectSet selectSet)
    {
        return selectSet.OfType<DrawingView>().ToList();
    }

    /// <summary>Merkt die ausgewählten Exemplare in ziel.</summary>
    public static void CopySelectedOccurrencesTo(this SelectSet selectSet, ObjectCollection ziel)
    {
        ziel.Clear();
        foreach (var occ in selectSet.OfType<ComponentOccurrence>())
            ziel.Add(occ);
    }

    /// <summary>Wählt die gemerkten Exemplare wieder aus, aber nur, wenn sich die Auswahl unterscheidet.</summary>
    public static void RestoreSelectedOccurrencesFrom(this SelectSet selectSet, ObjectCollection quelle)
    {
        var gemerkt = quelle.OfType<ComponentOccurrence>().ToList();
        var aktuell = selectSet.OfType<ComponentOccurrence>().ToList();
        if (gemerkt.Count == aktuell.Count && gemerkt.All(o => aktuell.Contains(o)))
            return;

        selectSet.Clear();
        if (quelle.Count > 0)
            selectSet.SelectMultiple(quelle);
    }

    /// <summary>Modellzustände eines Bauteils oder einer Baugruppe, sonst null.</summary>
    public static ModelStates GetModelStates(this Document doc)
    {
        switch (doc)
        {
            case PartDocument part: return part.ComponentDefinition.ModelStates;
            case AssemblyDocument assy: return assy.ComponentDefinition.ModelStates;
            default: return null;
        }
    }

    /// <summary>Liegt die Datei im Content-Center- oder einem Bibliotheksordner des aktiven Projekts?</summary>
    public static bool IsContentOrLibraryPart(this Document doc)
    {
        var projekt = Inventor.Application.Running?.DesignProjectManager.ActiveDesignProject;
        if (projekt == null)
            return false;

        var ordner = new List<string> { projekt.ContentCenterPath };
        foreach (ProjectPath p in projekt.LibraryPaths)
            ordner.Add(p.Path);

        string datei = doc.FullFileName.Replace('\\', '/');
        return ordner.Any(o => !string.IsNullOrEmpty(o)
            && datei.StartsWith(o.Replace('\\', '/').TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Das in der Ansicht dargestellte Modell (null, wenn nicht geladen).</summary>
    public static Document ReferenceDocument(this DrawingView view)
    {
        return view.ReferencedDocumentDescriptor?.ReferencedDocument as Document;
    }

    /// <summary>Erstes Exemplar (Blatt-Exemplare, dann oberste Ebene), dessen Dokument so heißt.</summary>
    public static ComponentOccurrence OccurrenceFromPath(this AssemblyComponentDefinition def, string fullFileName)
    {
        foreach (System.Collections.IEnumerable exemplare in new System.Collections.IEnumerable[] { def.Occurrences.AllLeafOccurrences, def.Occurrences })
        {
            foreach (ComponentOccurrence occ in exemplare)
            {
                if (occ.Definition?.Document is Document d
                    && (string.Equals(d.FullDocumentName, fullFileName, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(d.FullFileName, fullFileName, StringComparison.OrdinalIgnoreCase)))
                    return occ;
            }
        }
        return null;
    }
}
