namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;iframe&gt; element in an HTML document.
	/// </summary>
	public class HTMLIFrameElement : HTMLElement
	{
		internal HTMLIFrameElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.IFrameTag, prefix, 4)
		{
		}
	}
}
