namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;noscript&gt; element in an HTML document.
	/// </summary>
	public class HTMLNoScriptElement : HTMLElement
	{
		internal HTMLNoScriptElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.NoScriptTag, prefix, 6)
		{
		}
	}
}
