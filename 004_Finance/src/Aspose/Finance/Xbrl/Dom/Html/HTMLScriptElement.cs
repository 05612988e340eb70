namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;script&gt; element in an HTML document.
	/// </summary>
	public class HTMLScriptElement : HTMLElement
	{
		internal HTMLScriptElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ScriptTag, prefix, 6)
		{
		}
	}
}
