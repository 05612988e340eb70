namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;object&gt; element in an HTML document.
	/// </summary>
	public class HTMLObjectElement : HTMLElement
	{
		internal HTMLObjectElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ObjectTag, prefix, 66)
		{
		}
	}
}
