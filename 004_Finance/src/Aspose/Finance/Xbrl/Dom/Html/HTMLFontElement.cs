namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;font&gt; element in an HTML document.
	/// </summary>
	public class HTMLFontElement : HTMLElement
	{
		internal HTMLFontElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.FontTag, prefix, 2048)
		{
		}
	}
}
