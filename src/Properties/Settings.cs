using System.Configuration;
using System.Drawing;

namespace IPropertyGrid.Properties;

/// <summary>Einstellungen des Benutzers (benutzerbezogen gespeichert, mit Save() geschrieben).</summary>
internal sealed partial class Settings : ApplicationSettingsBase
{
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    /// <summary>1 = an, 2 = aus, 3 = wie zuvor (Massenanzeige in der Baugruppe beim Start).</summary>
    [UserScopedSetting, DefaultSettingValue("2")]
    public int MasseeigenschaftenInBG
    {
        get => (int)this[nameof(MasseeigenschaftenInBG)];
        set => this[nameof(MasseeigenschaftenInBG)] = value;
    }

    /// <summary>Letzter Zustand der Massen-Checkbox.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool MasseeigenschaftZuletztAN
    {
        get => (bool)this[nameof(MasseeigenschaftZuletztAN)];
        set => this[nameof(MasseeigenschaftZuletztAN)] = value;
    }

    /// <summary>Zeichnungs-iProperties beim Speichern abgleichen.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool AutoSync
    {
        get => (bool)this[nameof(AutoSync)];
        set => this[nameof(AutoSync)] = value;
    }

    /// <summary>iProperties von Dateien in Bibliotheksordnern bearbeiten.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool BibliotheksordnerEdit
    {
        get => (bool)this[nameof(BibliotheksordnerEdit)];
        set => this[nameof(BibliotheksordnerEdit)] = value;
    }

    /// <summary>Bei Materialänderung auch die Darstellung zurücksetzen.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool ResetAppearance
    {
        get => (bool)this[nameof(ResetAppearance)];
        set => this[nameof(ResetAppearance)] = value;
    }

    /// <summary>Stückliste über den Befehl IT2025_STUCKLISTE statt der Inventor-Stückliste.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool CalsaTorStuecklVerwenden
    {
        get => (bool)this[nameof(CalsaTorStuecklVerwenden)];
        set => this[nameof(CalsaTorStuecklVerwenden)] = value;
    }

    /// <summary>Bei Zeichnungen die angeforderten Eingaben anzeigen.</summary>
    [UserScopedSetting, DefaultSettingValue("True")]
    public bool AngeforderteEingabenAnzeigen
    {
        get => (bool)this[nameof(AngeforderteEingabenAnzeigen)];
        set => this[nameof(AngeforderteEingabenAnzeigen)] = value;
    }

    /// <summary>Höchstzahl Exemplare (Eingabefeld 0–200).</summary>
    [UserScopedSetting, DefaultSettingValue("50")]
    public int MaxExemplare
    {
        get => (int)this[nameof(MaxExemplare)];
        set => this[nameof(MaxExemplare)] = value;
    }

    /// <summary>Vor der Massenberechnung vieler Dateien warnen.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool BeiMasseberechnungWarnen
    {
        get => (bool)this[nameof(BeiMasseberechnungWarnen)];
        set => this[nameof(BeiMasseberechnungWarnen)] = value;
    }

    /// <summary>Ab dieser Dateizahl warnen (Eingabefeld 0–10000).</summary>
    [UserScopedSetting, DefaultSettingValue("500")]
    public int BeiMasseberechnungWarnenDateien
    {
        get => (int)this[nameof(BeiMasseberechnungWarnenDateien)];
        set => this[nameof(BeiMasseberechnungWarnenDateien)] = value;
    }

    /// <summary>Beim Start nach Updates suchen.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool AutoCheckForUpdates
    {
        get => (bool)this[nameof(AutoCheckForUpdates)];
        set => this[nameof(AutoCheckForUpdates)] = value;
    }

    /// <summary>Letzte Position des Konfigurationsdialogs; die Vorgabe liegt außerhalb jedes Bildschirms, dann öffnet er neben dem Inventor-Fenster.</summary>
    [UserScopedSetting, DefaultSettingValue("-32000, -32000")]
    public Point LetztePos
    {
        get => (Point)this[nameof(LetztePos)];
        set => this[nameof(LetztePos)] = value;
    }

    /// <summary>Letzte Größe des Konfigurationsdialogs.</summary>
    [UserScopedSetting, DefaultSettingValue("998, 591")]
    public Size LetzteSize
    {
        get => (Size)this[nameof(LetzteSize)];
        set => this[nameof(LetzteSize)] = value;
    }

    /// <summary>Name der zuletzt verwendeten Konfiguration (Tabellenname).</summary>
    [UserScopedSetting, DefaultSettingValue("Vorgabe")]
    public string iPropConfig
    {
        get => (string)this[nameof(iPropConfig)];
        set => this[nameof(iPropConfig)] = value;
    }
}
