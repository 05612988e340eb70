namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;thead&gt;, &lt;tbody&gt; and &lt;tfoot&gt; elements in an HTML document.
	/// </summary>
	public class HTMLTableSectionElement : HTMLElement
	{
		/// <summary>
		/// A null local name falls back to the default section tag.
		/// </summary>
		internal HTMLTableSectionElement(Document doc, string localName = null, string prefix = null) 
			: base(doc, localName ?? XbrlNames.TableSectionTag, prefix, 16402)
		{
		}
	}
}
