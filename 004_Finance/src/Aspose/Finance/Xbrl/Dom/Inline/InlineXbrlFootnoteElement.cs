namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:footnote&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlFootnoteElement : InlineXbrlElement
	{
		internal InlineXbrlFootnoteElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.FootnoteTag, prefix, 0)
		{
		}
	}
}
