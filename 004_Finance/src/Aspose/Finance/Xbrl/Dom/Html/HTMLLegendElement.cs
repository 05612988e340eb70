namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;legend&gt; element in an HTML document.
	/// </summary>
	public class HTMLLegendElement : HTMLElement
	{
		internal HTMLLegendElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.LegendTag, prefix, 0)
		{
		}
	}
}
