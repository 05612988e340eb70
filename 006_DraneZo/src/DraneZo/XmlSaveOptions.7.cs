namespace DraneZo;

/// <summary>
/// Class to use when saving document in XML format
/// </summary>
public class XmlSaveOptions : SaveOptions
{
    /// <summary>
    /// Default constructor
    /// </summary>
    public XmlSaveOptions()
    {
        // Sets the save format to XML, which selects XML output for this options object.
        this.formatKind = SaveFormat.Xml;
    }
}
