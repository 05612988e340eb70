namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;tr&gt; element in an HTML document.
	/// </summary>
	public class HTMLTableRowElement : HTMLElement
	{
		internal HTMLTableRowElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.TableRowTag, prefix, 18)
		{
		}
	}
}
