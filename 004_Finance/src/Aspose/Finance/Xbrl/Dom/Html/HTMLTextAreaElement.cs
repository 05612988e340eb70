namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;textarea&gt; element in an HTML document.
	/// </summary>
	public class HTMLTextAreaElement : HTMLElement
	{
		internal HTMLTextAreaElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.TextAreaTag, prefix, 10)
		{
		}
	}
}
