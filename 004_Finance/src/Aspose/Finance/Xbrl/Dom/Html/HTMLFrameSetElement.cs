namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;frameset&gt; element in an HTML document.
	/// </summary>
	public class HTMLFrameSetElement : HTMLElement
	{
		internal HTMLFrameSetElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.FrameSetTag, prefix, 2)
		{
		}
	}
}
