namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;pre&gt; element in an HTML document.
	/// </summary>
	public class HTMLPreElement : HTMLElement
	{
		internal HTMLPreElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.PreTag, prefix, 10)
		{
		}
	}
}
