namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:exclude&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlExcludeElement : InlineXbrlElement
	{
		internal InlineXbrlExcludeElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ExcludeTag, prefix, 0)
		{
		}
	}
}
