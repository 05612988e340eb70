/*
 * Options whose constructor fixes the inherited save format to SaveFormat.Xml.
 */
namespace DraneZo
{
	public class XmlSaveOptions : SaveOptions
	{
		public XmlSaveOptions()
		{
			base.saveFormat = SaveFormat.Xml;
		}
	}
}
