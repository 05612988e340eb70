namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;td&gt; and &lt;th&gt; elements in an HTML document.
	/// </summary>
	public class HTMLTableCellElement : HTMLElement
	{
		/// <summary>
		/// The local name is required because this class covers more than one tag.
		/// </summary>
		internal HTMLTableCellElement(Document doc, string localName, string prefix) 
			: base(doc, localName, prefix, 82)
		{
		}
	}
}
