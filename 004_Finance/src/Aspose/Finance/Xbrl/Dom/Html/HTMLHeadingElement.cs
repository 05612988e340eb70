namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;h1&gt; thru &lt;h6&gt; elements in an HTML document.
	/// </summary>
	public class HTMLHeadingElement : HTMLElement
	{
		/// <summary>
		/// A null local name falls back to the default heading tag.
		/// </summary>
		internal HTMLHeadingElement(Document doc, string localName = null, string prefix = null) 
			: base(doc, localName ?? XbrlNames.HeadingTag, prefix, 2)
		{
		}
	}
}
