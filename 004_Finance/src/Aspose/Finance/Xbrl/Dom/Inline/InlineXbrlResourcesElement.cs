namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:resources&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlResourcesElement : InlineXbrlElement
	{
		internal InlineXbrlResourcesElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ResourcesTag, prefix, 0)
		{
		}
	}
}
