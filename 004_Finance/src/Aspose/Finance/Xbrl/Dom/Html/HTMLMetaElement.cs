namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;meta&gt; element in an HTML document.
	/// </summary>
	public class HTMLMetaElement : HTMLElement
	{
		internal HTMLMetaElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.MetaTag, prefix, 3)
		{
		}
	}
}
