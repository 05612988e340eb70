namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;ul&gt; element in an HTML document.
	/// </summary>
	public class HTMLUListElement : HTMLElement
	{
		internal HTMLUListElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.UnorderedListTag, prefix, 4098)
		{
		}
	}
}
