/*
 * Save options whose constructor sets the save format to XML.
 */
namespace DraneZo {
public class XmlSaveOptions : SaveOptions
{
    public XmlSaveOptions()
    {
        FormatKind = SaveFormat.Xml;
    }
}
}
