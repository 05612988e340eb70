namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;colgroup&gt; element in an HTML document.
	/// </summary>
	public class HTMLTableColGroupElement : HTMLElement
	{
		internal HTMLTableColGroupElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ColGroupTag, prefix, 2)
		{
		}
	}
}
