namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;style&gt; element in an HTML document.
	/// </summary>
	public class HTMLStyleElement : HTMLElement
	{
		internal HTMLStyleElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.StyleTag, prefix, 6)
		{
		}
	}
}
