namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;select&gt; element in an HTML document.
	/// </summary>
	public class HTMLSelectElement : HTMLElement
	{
		internal HTMLSelectElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.SelectTag, prefix, 2)
		{
		}
	}
}
