namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;body&gt; element in an HTML document.
	/// </summary>
	public class HTMLBodyElement : HTMLElement
	{
		internal HTMLBodyElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.BodyTag, prefix, 18)
		{
		}
	}
}
