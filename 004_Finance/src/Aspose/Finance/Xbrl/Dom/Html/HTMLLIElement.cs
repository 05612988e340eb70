namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;li&gt; element in an HTML document.
	/// </summary>
	public class HTMLLIElement : HTMLElement
	{
		/// <summary>
		/// A null local name falls back to the default list item tag.
		/// </summary>
		internal HTMLLIElement(Document doc, string localName = null, string prefix = null)
			: base(doc, localName ?? XbrlNames.ListItemTag, prefix, 50)
		{
		}
	}
}
