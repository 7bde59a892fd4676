namespace IPropertyGrid.MISC;

/// <summary>Einstellungen für das Schreiben eines Werts (SelectionListItem.Update).</summary>
public class UpdateSettings
{
    /// <summary>Bei Änderung des Materials auch die Darstellung zurücksetzen (Überschreibungen entfernen).</summary>
    public bool ResetAppearanceOnMaterialChange { get; set; }
}
