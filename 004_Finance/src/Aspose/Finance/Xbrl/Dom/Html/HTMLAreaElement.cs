namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;area&gt; element in an HTML document.
	/// </summary>
	public class HTMLAreaElement : HTMLElement
	{
		internal HTMLAreaElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.AreaTag, prefix, 3)
		{
		}
	}
}
