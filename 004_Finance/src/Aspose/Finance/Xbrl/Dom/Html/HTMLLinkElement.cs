namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;link&gt; element in an HTML document.
	/// </summary>
	public class HTMLLinkElement : HTMLElement
	{
		internal HTMLLinkElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.LinkTag, prefix, 3)
		{
		}
	}
}
