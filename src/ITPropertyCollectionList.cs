using Inventor;
using IPropertyGrid.Extensions;
using IPropertyGrid.ITPropertyDef;

namespace IPropertyGrid;

/// <summary>Ein Eintrag mit der Zeilendefinition, aus der er entstand (für SelectionListItem.Update).</summary>
internal class ITPropertyEntry : ITProperty
{
    public ITPropertyDisplayDef Def { get; set; }

    /// <summary>Schriftfeld einer angeforderten Eingabe (PromptFromDrawingSheet).</summary>
    public TitleBlock TitleBlock { get; set; }
}

/// <summary>
/// Die Zeilen des Grids für die aktuelle Auswahl: eine ITPropertyCollection je Zeilendefinition,
/// darin ein Eintrag je Dokument bzw. Exemplar.
/// </summary>
public class ITPropertyCollectionList : List<ITPropertyCollection>
{
    internal const string EXEMPLAR = "Instance Properties";

    /// <summary>Die Dokumente bzw. Exemplare der Zeilen, in der Reihenfolge der Auswahl.</summary>
    private readonly List<object> quellen = new List<object>();

    private ITPropertyCollectionList() { }

    /// <summary>
    /// source: ein Dokument, ein Exemplar, eine Liste von Exemplaren, Dokumenten oder Zeichnungsansichten
    /// (deren Modelle). Bei einer Zeichnung mit fromDrawing die Zeichnung selbst, sonst das Modell der
    /// ersten Ansicht des aktiven Blatts; dazu die angeforderten Eingaben des Schriftfelds.
    /// </summary>
    public ITPropertyCollectionList(object source, List<ITPropertyDisplayDef> defs, bool fromDrawing)
    {
        DrawingDocument zeichnung = null;
        object zeichnungsQuelle = null;
        var elemente = source is System.Collections.IEnumerable liste ? liste.Cast<object>() : new[] { source };
        foreach (var element in elemente)
        {
            object quelle = element is DrawingView ansicht ? ansicht.ReferenceDocument() : element;
            if (element is DrawingDocument dwg)
            {
                if (!fromDrawing && dwg.ActiveSheet.DrawingViews.Count > 0)
                    quelle = dwg.ActiveSheet.DrawingViews[1].ReferenceDocument() ?? quelle;
                zeichnung = dwg;
                zeichnungsQuelle = quelle;
            }
            if (quelle != null && !quellen.Contains(quelle))
                quellen.Add(quelle);
        }

        foreach (var def in defs)
        {
            if (def.DataType == DataTypeEnum.MassProperty && !CalculateMass)
                continue;
            var coll = new ITPropertyCollection(def);
            foreach (var quelle in quellen)
            {
                var eintrag = Eintrag(quelle, def);
                if (eintrag != null)
                    coll.ITProperties.Add(eintrag);
            }
            if (coll.ITProperties.Count > 0)
                Add(Darstellungsquelle(coll));
        }

        if (zeichnung != null && Properties.Settings.Default.AngeforderteEingabenAnzeigen)
            AngeforderteEingaben(zeichnung, zeichnungsQuelle);
    }

    /// <summary>
    /// Massenberechnung an/aus. Der Zustand muss die Liste überdauern (Form1 setzt ihn an der alten
    /// Liste und baut danach eine neue), darum steht er in der Einstellung des Masse-Schalters.
    /// </summary>
    public bool CalculateMass
    {
        get => Properties.Settings.Default.MasseeigenschaftZuletztAN;
        set => Properties.Settings.Default.MasseeigenschaftZuletztAN = value;
    }

    /// <summary>
    /// Ein Eintrag der Dateiliste je Dokument bzw. Exemplar, benannt nach seiner Datei (eine virtuelle
    /// Komponente nach ihrem Namen): mehrere Exemplare einer Datei stehen unter einem Namen.
    /// </summary>
    public void FillFileList(Inventor.Application app, SelectionList selectionList, bool fromDrawing)
    {
        // fromDrawing ist schon in die Quellen eingegangen (Zeichnung oder Modell der Erstansicht).
        selectionList.Clear();
        selectionList.CollectionList = this;
        foreach (var quelle in quellen)
        {
            if (quelle is ComponentOccurrence occ)
            {
                var doc = DokumentVon(occ);
                selectionList.Add(new SelectionListItem(app, occ, doc != null ? DateiName(doc.FullFileName) : occ.Name, doc?.FullDocumentName ?? occ.Name));
            }
            else if (quelle is Document doc)
            {
                selectionList.Add(new SelectionListItem(app, doc, DateiName(doc.FullFileName), doc.FullDocumentName));
            }
        }
    }

    /// <summary>
    /// Die Zeilen nur für die eine Datei der Dateiliste: ihre Exemplare bzw. das Dokument. Die Zeilen
    /// stammen aus der Liste, die die Dateiliste gefüllt hat (gleicher Aufbau, gleiche Definitionen).
    /// </summary>
    public static ITPropertyCollectionList Find(string fullName, SelectionList selectionList, List<ITPropertyDisplayDef> defs, bool fromDrawing, out string titleText)
    {
        titleText = string.Empty;
        var treffer = selectionList.Where(x => x.FullName == fullName).ToList();
        if (treffer.Count == 0)
            return null;

        var auswahl = treffer.Select(x => x.DocOrOcc).ToList();
        var basis = selectionList.CollectionList ?? new ITPropertyCollectionList(auswahl, defs, fromDrawing);
        var ergebnis = new ITPropertyCollectionList();
        ergebnis.quellen.AddRange(auswahl);
        foreach (var coll in basis)
        {
            var teil = new ITPropertyCollection(coll.ITPropertyDisplayDef);
            teil.ITProperties.AddRange(coll.ITProperties.Where(x => auswahl.Contains(x.DocOrOcc)));
            if (teil.ITProperties.Count > 0)
                ergebnis.Add(Darstellungsquelle(teil));
        }

        // Fenstertitel: Dateiname, bei einer virtuellen Komponente ihr Name.
        titleText = treffer[0].DocOrOcc is ComponentOccurrence o && DokumentVon(o) == null ? o.Name : DateiName(fullName);
        return ergebnis;
    }

    /// <summary>Dateiname mit Endung (Trenner \ oder /).</summary>
    internal static string DateiName(string pfad) => pfad?.Substring(pfad.LastIndexOfAny(new[] { '\\', '/' }) + 1);

    /// <summary>Das Dokument hinter einem Exemplar (null bei virtuellen Komponenten).</summary>
    internal static Document DokumentVon(ComponentOccurrence occ)
    {
        return occ.Definition is VirtualComponentDefinition ? null : occ.Definition.Document as Document;
    }

    /// <summary>
    /// Darstellung am Exemplar, wenn die Zeile Exemplare betrifft (wie in Inventor: eine in der Baugruppe
    /// gewählte Darstellung überschreibt die des Exemplars), sonst am Dokument.
    /// </summary>
    private static ITPropertyCollection Darstellungsquelle(ITPropertyCollection coll)
    {
        if (coll.ITPropertyDisplayDef.DataType == DataTypeEnum.AppearanceProperty
            && coll.ITProperties.Any(x => x.DocOrOcc is ComponentOccurrence))
            coll.AppearanceSource = AppearanceSource.Occurrence;
        return coll;
    }

    /// <summary>Der Eintrag einer Zeile für ein Dokument oder Exemplar; null, wenn die Zeile es nicht betrifft.</summary>
    private static ITPropertyEntry Eintrag(object quelle, ITPropertyDisplayDef def)
    {
        var occ = quelle as ComponentOccurrence;
        var doc = occ != null ? DokumentVon(occ) : quelle as Document;
        bool festeZeile = def.DataType is DataTypeEnum.MaterialProperty or DataTypeEnum.AppearanceProperty or DataTypeEnum.MassProperty
            or DataTypeEnum.FilenameProperty or DataTypeEnum.DirectoryProperty or DataTypeEnum.FullFilenameProperty;
        if (!festeZeile && !def.IsMatchingDocOrOccObject(quelle))
            return null;
        if (!def.IsValidDocType(occ != null ? occ.DefinitionDocumentType : doc.DocumentType))
            return null;

        bool exemplar = occ != null && def.FromOccurrence && !def.FromDocument;
        var e = new ITPropertyEntry
        {
            Def = def,
            DocOrOcc = quelle,
            DocFromOcc = occ != null ? doc : null,
            PropType = occ == null ? PropType.DocumentProperty
                : occ.Definition is VirtualComponentDefinition ? PropType.VirtualComponentProperty
                : occ.Definition is WeldsComponentDefinition ? PropType.WeldsComponentDefinition
                : exemplar ? PropType.OccurrenceProperty
                : PropType.DocumentProperty
        };

        switch (def.DataType)
        {
            case DataTypeEnum.MaterialProperty:
                var material = (doc as PartDocument)?.ActiveMaterial;
                e.Prop = material;
                e.Value = material?.DisplayName;
                break;
            case DataTypeEnum.AppearanceProperty:
                Asset darstellung = occ != null && occ.AppearanceSourceType == AppearanceSourceTypeEnum.kOverrideAppearance ? occ.Appearance
                    : doc is PartDocument teil ? teil.ActiveAppearance
                    : (doc as AssemblyDocument)?.ActiveAppearance;
                e.Prop = darstellung;
                e.Value = darstellung?.DisplayName;
                break;
            case DataTypeEnum.MassProperty:
                MassProperties masse = occ != null ? occ.MassProperties
                    : doc is PartDocument bauteil ? bauteil.ComponentDefinition.MassProperties
                    : (doc as AssemblyDocument)?.ComponentDefinition.MassProperties;
                e.Prop = masse;
                e.Value = masse?.Mass.ToString();
                break;
            case DataTypeEnum.FilenameProperty:
            case DataTypeEnum.DirectoryProperty:
            case DataTypeEnum.FullFilenameProperty:
                if (doc != null)
                {
                    string pfad = doc.FullFileName;
                    e.Prop = doc;
                    e.Value = def.DataType == DataTypeEnum.FullFilenameProperty ? pfad
                        : def.DataType == DataTypeEnum.FilenameProperty ? DateiName(pfad)
                        : pfad.Substring(0, Math.Max(0, pfad.Length - DateiName(pfad).Length - 1));
                }
                break;
            default:
                var prop = SucheIProperty(quelle, def, out _);
                e.Prop = prop;
                e.Value = prop == null ? null : Text(prop.Value);
                break;
        }
        return e;
    }

    /// <summary>
    /// Die iProperty einer Zeile in einem Dokument bzw. Exemplar und ihr Eigenschaftensatz:
    /// Exemplar-Zeilen im Satz "Instance Properties" des Exemplars, Beschriftungen der Dialogbox im
    /// Standardsatz, alles andere unter den benutzerdefinierten Eigenschaften.
    /// </summary>
    internal static Property SucheIProperty(object docOrOcc, ITPropertyDisplayDef def, out PropertySet satz)
    {
        var occ = docOrOcc as ComponentOccurrence;
        string name = def.DialogLabelName;
        string satzName = PropertiesIO.BENUTZERDEFINIERT;
        PropertySets sätze;
        if (occ != null && def.FromOccurrence && !def.FromDocument)
        {
            sätze = occ.OccurrencePropertySets;
            satzName = EXEMPLAR;
        }
        else
        {
            sätze = occ == null ? ((Document)docOrOcc).PropertySets
                : occ.Definition is VirtualComponentDefinition virt ? virt.PropertySets
                : ((Document)occ.Definition.Document).PropertySets;
            var eintrag = PropertiesIO.Suche(name);
            if (eintrag != null)
            {
                name = eintrag.InternalName;
                satzName = eintrag.PropertySetName;
            }
        }
        satz = sätze.Cast<PropertySet>().FirstOrDefault(s => s.Name == satzName);
        return satz?.Cast<Property>().FirstOrDefault(p => p.Name == name);
    }

    /// <summary>Anzeigetext eines Eigenschaftswerts (Ja/Nein für bool).</summary>
    internal static string Text(object wert)
    {
        switch (wert)
        {
            case null: return string.Empty;
            case bool b: return b ? "Ja" : "Nein";
            default: return wert.ToString();
        }
    }

    /// <summary>Die angeforderten Eingaben des Schriftfelds auf dem aktiven Blatt als eigene Zeilen.</summary>
    private void AngeforderteEingaben(DrawingDocument zeichnung, object docOrOcc)
    {
        var schriftfeld = zeichnung.ActiveSheet.TitleBlock;
        if (schriftfeld == null)
            return;
        foreach (Inventor.TextBox feld in schriftfeld.Definition.Sketch.TextBoxes)
        {
            if (feld.FormattedText == null || !feld.FormattedText.Contains("<Prompt"))
                continue;
            var def = new ITPropertyDisplayDef { DialogLabelName = feld.Text, DataType = DataTypeEnum.TextProperty, FromDocument = true };
            var coll = new ITPropertyCollection(def);
            coll.ITProperties.Add(new ITPropertyEntry
            {
                Def = def,
                TitleBlock = schriftfeld,
                DocOrOcc = docOrOcc,
                Prop = feld,
                PropType = PropType.PromptFromDrawingSheet,
                Value = schriftfeld.GetResultText(feld)
            });
            Add(coll);
        }
    }
}
