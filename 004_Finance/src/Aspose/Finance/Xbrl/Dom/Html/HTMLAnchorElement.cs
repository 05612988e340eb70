namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;a&gt; element in an HTML document.
	/// </summary>
	public class HTMLAnchorElement : HTMLElement
	{
		internal HTMLAnchorElement(Document doc, string prefix = null)
			: base(doc, XbrlNames.AnchorTag, prefix, 2048)
		{
		}
	}
}
