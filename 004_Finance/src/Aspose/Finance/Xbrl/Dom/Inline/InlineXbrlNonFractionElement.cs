namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:nonFraction&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlNonFractionElement : InlineXbrlElement
	{
		internal InlineXbrlNonFractionElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.NonFractionTag, prefix, 0)
		{
		}
	}
}
