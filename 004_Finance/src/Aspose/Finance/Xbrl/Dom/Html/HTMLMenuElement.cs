namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;menu&gt; element in an HTML document.
	/// </summary>
	public class HTMLMenuElement : HTMLElement
	{
		internal HTMLMenuElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.MenuTag, prefix, 2)
		{
		}
	}
}
