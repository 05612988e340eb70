namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;datalist&gt; element in an HTML document.
	/// </summary>
	public class HTMLDataListElement : HTMLElement
	{
		internal HTMLDataListElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.DataListTag, prefix, 0)
		{
		}
	}
}
