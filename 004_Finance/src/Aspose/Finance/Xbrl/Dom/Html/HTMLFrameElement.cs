namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;frame&gt; element in an HTML document.
	/// </summary>
	public class HTMLFrameElement : HTMLElement
	{
		internal HTMLFrameElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.FrameTag, prefix, 1)
		{
		}
	}
}
