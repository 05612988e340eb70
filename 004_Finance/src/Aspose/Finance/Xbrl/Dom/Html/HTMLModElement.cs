namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;ins&gt; and &lt;del&gt; elements in an HTML document.
	/// </summary>
	public class HTMLModElement : HTMLElement
	{
		/// <summary>
		/// A null local name falls back to the default tag.
		/// </summary>
		internal HTMLModElement(Document doc, string localName = null, string prefix = null) 
			: base(doc, localName ?? XbrlNames.ModTag, prefix, 0)
		{
		}
	}
}
