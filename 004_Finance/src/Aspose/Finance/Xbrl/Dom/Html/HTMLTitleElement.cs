namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;title&gt; element in an HTML document.
	/// </summary>
	public class HTMLTitleElement : HTMLElement
	{
		internal HTMLTitleElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.TitleTag, prefix, 2)
		{
		}
	}
}
