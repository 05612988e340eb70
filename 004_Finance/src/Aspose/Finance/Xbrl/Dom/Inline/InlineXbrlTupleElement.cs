namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:tuple&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlTupleElement : InlineXbrlElement
	{
		internal InlineXbrlTupleElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.TupleTag, prefix, 0)
		{
		}
	}
}
