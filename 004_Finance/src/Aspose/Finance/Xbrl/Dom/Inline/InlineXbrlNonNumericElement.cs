namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:nonNumeric&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlNonNumericElement : InlineXbrlElement
	{
		internal InlineXbrlNonNumericElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.NonNumericTag, prefix, 0)
		{
		}
	}
}
