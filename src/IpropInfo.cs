namespace IPropertyGrid;

/// <summary>
/// Metadata for a single iProperty in any Inventor document (IPT, IAM or IDW/DWG).
/// </summary>
public class IpropInfo
{
    public IpropInfo()
    {
    }

    /// <summary>
    /// All properties are plain auto-properties with no validation, so string members stay null
    /// until set.
    /// </summary>
    public string iPropName { get; set; }

    public string iPropWerteTyp { get; set; }

    public bool NurLesen { get; set; }

    public string Werteliste { get; set; }

    public bool Fix { get; set; }

    public bool Datei { get; set; }

    public bool Exemplar { get; set; }

    public bool Eindeutig { get; set; }

    public bool NeuAnlegen { get; set; }

    public bool IstSystem { get; set; }

    public bool IPT { get; set; }

    public bool IAM { get; set; }

    public bool IDWDWG { get; set; }
}
