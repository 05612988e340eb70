namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;img&gt; element in an HTML document.
	/// </summary>
	public class HTMLImageElement : HTMLElement
	{
		internal HTMLImageElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ImageTag, prefix, 3)
		{
		}
	}
}
