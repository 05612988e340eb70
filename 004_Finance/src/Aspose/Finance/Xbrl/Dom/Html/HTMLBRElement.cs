namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;br/&gt; element in an HTML document.
	/// </summary>
	public class HTMLBRElement : HTMLElement
	{
		internal HTMLBRElement(Document doc, string prefix = null)
			: base(doc, XbrlNames.BreakTag, prefix, 3)
		{
		}
	}
}
