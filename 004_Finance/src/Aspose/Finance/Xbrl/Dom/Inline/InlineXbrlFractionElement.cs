namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:fraction&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlFractionElement : InlineXbrlElement
	{
		internal InlineXbrlFractionElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.FractionTag, prefix, 0)
		{
		}
	}
}
