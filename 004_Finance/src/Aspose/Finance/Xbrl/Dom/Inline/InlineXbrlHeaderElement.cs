namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:header&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlHeaderElement : InlineXbrlElement
	{
		internal InlineXbrlHeaderElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.HeaderTag, prefix, 0)
		{
		}
	}
}
