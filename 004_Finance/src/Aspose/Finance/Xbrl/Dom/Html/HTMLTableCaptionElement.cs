namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;caption&gt; element in an HTML document.
	/// </summary>
	public class HTMLTableCaptionElement : HTMLElement
	{
		internal HTMLTableCaptionElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.CaptionTag, prefix, 66)
		{
		}
	}
}
