namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;table&gt; element in an HTML document.
	/// </summary>
	public class HTMLTableElement : HTMLElement
	{
		internal HTMLTableElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.TableTag, prefix, 49218)
		{
		}
	}
}
