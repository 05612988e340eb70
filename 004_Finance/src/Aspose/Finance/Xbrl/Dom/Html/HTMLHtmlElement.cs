namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;html&gt; element in an HTML document.
	/// </summary>
	public class HTMLHtmlElement : HTMLElement
	{
		internal HTMLHtmlElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.HtmlTag, prefix, 49234)
		{
		}
	}
}
