/*
 * Save options whose constructor sets the output format to XML.
 */
namespace DraneZo
{
	public class XmlSaveOptions : SaveOptions
	{
		public XmlSaveOptions() { outputFormat = SaveFormat.Xml; }
	}
}
