namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;button&gt; element in an HTML document.
	/// </summary>
	public class HTMLButtonElement : HTMLElement
	{
		internal HTMLButtonElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ButtonTag, prefix, 2)
		{
		}
	}
}
