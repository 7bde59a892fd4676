/*
 * Holds the entries of the file combo box and writes edited values back to Inventor. Update picks
 * a path from the entry's PropType and DataType: prompt text in a title block, material,
 * appearance, read-only, or an ordinary iProperty. Failures do not leave Update as exceptions:
 * they come back as the err text and are logged. Wert turns the edited text into the type of the
 * value being replaced.
 */
using Inventor;
using IPropertyGrid.ITPropertyDef;
using IPropertyGrid.MISC;

namespace IPropertyGrid;

/// <summary>Die Einträge der Dateiliste (coboFileList).</summary>
public class SelectionList : List<SelectionListItem>
{
    public SelectionList(System.Windows.Forms.ComboBox fileList)
    {
        FileList = fileList;
    }

    public System.Windows.Forms.ComboBox FileList { get; }

    /// <summary>Die Liste, die diese Dateiliste gefüllt hat (Grundlage für ITPropertyCollectionList.Find).</summary>
    internal ITPropertyCollectionList CollectionList { get; set; }

    /// <summary>
    /// Voller Dokumentname zum angezeigten Namen; für den Eintrag der Gesamtauswahl der des ersten
    /// Eintrags (null bei leerer Liste).
    /// </summary>
    public string GetFullName(string shortName)
    {
        // If no entry has the given short name, the first entry is used. With entries "A.ipt" and
        // "B.ipt", "B.ipt" gives B's full name, while an unmatched name gives A's.
        return (this.FirstOrDefault(x => x.ShortName == shortName) ?? this.FirstOrDefault())?.FullName;
    }
}

/// <summary>Ein Eintrag der Dateiliste: ein Dokument oder Exemplar.</summary>
public class SelectionListItem
{
    private readonly Inventor.Application app;

    internal SelectionListItem(Inventor.Application app, object docOrOcc, string shortName, string fullName)
    {
        this.app = app;
        DocOrOcc = docOrOcc;
        ShortName = shortName;
        FullName = fullName;
    }

    public object DocOrOcc { get; }
    public string ShortName { get; }
    public string FullName { get; }

    /// <summary>True, solange ein Schreibvorgang auf einen Vault-Checkout wartet.</summary>
    public static bool WaitForVaultCheckout { get; set; }

    /// <summary>
    /// Schreibt den Wert in das Dokument bzw. Exemplar des Eintrags: iProperty, Material, Darstellung
    /// oder angeforderte Eingabe. Dateizeilen und Masse sind schreibgeschützt; "verschieden" und
    /// "nicht vorhanden" werden nie geschrieben.
    /// </summary>
    public void Update(ITProperty item, string value, UpdateSettings settings, out string err)
    {
        err = string.Empty;
        // Skipped values return with err still empty, so the caller cannot tell a skip from a
        // successful write.
        if (item == null || value == Constants._VERSCHIEDEN_ || value == Constants._NICHT_VORHANDEN_)
            return;

        var eintrag = item as ITPropertyEntry;
        var def = eintrag?.Def;
        // This flag is static and shared by all entries; the finally block resets it on every
        // path, including the early return for prompts and any exception.
        WaitForVaultCheckout = true;
        try
        {
            // Prompt entries are handled before DataType is looked at. If item is not an
            // ITPropertyEntry, nothing is written. If Prop is not a TextBox, the cast throws and
            // the message ends up in err.
            if (item.PropType == PropType.PromptFromDrawingSheet)
            {
                eintrag?.TitleBlock.SetPromptResultText((Inventor.TextBox)item.Prop, value);
                return;
            }
            // A null def gives a null DataType, which matches no case and goes to the iProperty
            // path.
            switch (def?.DataType)
            {
                case DataTypeEnum.MaterialProperty:
                    err = SetzeMaterial(item, value, settings);
                    break;
                case DataTypeEnum.AppearanceProperty:
                    err = SetzeDarstellung(item, value);
                    break;
                case DataTypeEnum.MassProperty:
                case DataTypeEnum.FilenameProperty:
                case DataTypeEnum.DirectoryProperty:
                case DataTypeEnum.FullFilenameProperty:
                    break; // nur lesen
                default:
                    SetzeIProperty(item, def, value);
                    break;
            }
        }
        catch (Exception ex)
        {
            // Parse errors from Wert and Inventor COM errors both arrive here; the caller only
            // sees the message.
            err = ex.Message;
            Logger.WriteLine($"SelectionListItem.Update FEHLER ({def?.DialogLabelName} = {value}): {ex.GetType().Name}: {ex.Message}");
        }
        finally
        {
            WaitForVaultCheckout = false;
        }
    }

    private static void SetzeIProperty(ITProperty item, ITPropertyDisplayDef def, string value)
    {
        // When the entry already holds a Property, its current value decides the target type.
        if (item.Prop is Property prop)
        {
            prop.Value = Wert(value, def?.DataType, prop.Value);
            return;
        }
        if (def == null)
            return;

        // Fehlt die Eigenschaft, wird eine benutzerdefinierte (bzw. Exemplar-Eigenschaft) angelegt.
        prop = ITPropertyCollectionList.SucheIProperty(item.DocOrOcc, def, out PropertySet satz);
        if (prop != null)
            prop.Value = Wert(value, def.DataType, prop.Value);
        else if (satz != null && (satz.Name == PropertiesIO.BENUTZERDEFINIERT || satz.Name == ITPropertyCollectionList.EXEMPLAR))
            prop = satz.Add(Wert(value, def.DataType, null), def.DialogLabelName);
        // Keeping the found or new property lets the next Update take the direct path at the top.
        item.Prop = prop;
    }

    /// <summary>Der Text im Typ der Eigenschaft (bzw. der Zeile, wenn sie neu angelegt wird).</summary>
    private static object Wert(string text, DataTypeEnum? typ, object bisher)
    {
        // The type of the old value wins; typ only decides when there is no old value. Parsing
        // uses the current culture. Only the exact text "Ja" yields true, so "ja" or "Yes" are
        // stored as false.
        if (bisher is DateTime || bisher == null && typ == DataTypeEnum.DateProperty)
            return DateTime.Parse(text);
        if (bisher is double || bisher == null && typ == DataTypeEnum.NumProperty)
            return double.Parse(text);
        if (bisher is bool || bisher == null && typ == DataTypeEnum.BoolProperty)
            return text == "Ja";
        return text;
    }

    private string SetzeMaterial(ITProperty item, string value, UpdateSettings settings)
    {
        // For an occurrence, the material goes on its referenced part document. A non-part entry
        // returns a message instead of throwing.
        if (!((item.DocFromOcc ?? item.DocOrOcc) is PartDocument teil))
            return "Material nur für Bauteile";
        // The value must equal an asset's DisplayName in the active material library.
        var material = Suche(app.ActiveMaterialLibrary.MaterialAssets, value);
        if (material == null)
            return $"Material \"{value}\" nicht in der Bibliothek";

        teil.ActiveMaterial = material;
        // When reset is on, overrides are cleared on the part, and an occurrence goes back to
        // showing the part's appearance.
        if (settings != null && settings.ResetAppearanceOnMaterialChange)
        {
            // Überschreibungen entfernen: Darstellung wieder aus dem Material.
            teil.AppearanceSourceType = AppearanceSourceTypeEnum.kDefaultAppearance;
            if (item.DocOrOcc is ComponentOccurrence occ)
                occ.AppearanceSourceType = AppearanceSourceTypeEnum.kPartAppearance;
        }
        return string.Empty;
    }

    private string SetzeDarstellung(ITProperty item, string value)
    {
        var darstellung = Suche(app.ActiveAppearanceLibrary.AppearanceAssets, value);
        if (darstellung == null)
            return $"Darstellung \"{value}\" nicht in der Bibliothek";

        // Other objects, such as a drawing, receive nothing, yet the method still returns an empty
        // error.
        switch (item.DocOrOcc)
        {
            case ComponentOccurrence occ: occ.Appearance = darstellung; break;
            case PartDocument teil: teil.ActiveAppearance = darstellung; break;
            case AssemblyDocument baugruppe: baugruppe.ActiveAppearance = darstellung; break;
        }
        return string.Empty;
    }

    private static Asset Suche(AssetsEnumerator assets, string displayName)
    {
        // Linear search with ordinal, case-sensitive comparison; the first match wins and no match
        // gives null.
        foreach (Asset asset in assets)
        {
            if (asset.DisplayName == displayName)
                return asset;
        }
        return null;
    }
}
