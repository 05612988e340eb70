namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:hidden&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlHiddenElement : InlineXbrlElement
	{
		internal InlineXbrlHiddenElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.HiddenTag, prefix, 0)
		{
		}
	}
}
