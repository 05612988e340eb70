namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:relationship&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlRelationshipElement : InlineXbrlElement
	{
		internal InlineXbrlRelationshipElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.RelationshipTag, prefix, 0)
		{
		}
	}
}
