namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:references&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlReferencesElement : InlineXbrlElement
	{
		internal InlineXbrlReferencesElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ReferencesTag, prefix, 0)
		{
		}
	}
}
