namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;p&gt; element in an HTML document.
	/// </summary>
	public class HTMLParagraphElement : HTMLElement
	{
		internal HTMLParagraphElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ParagraphTag, prefix, 50)
		{
		}
	}
}
