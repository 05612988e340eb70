namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;input&gt; element in an HTML document.
	/// </summary>
	public class HTMLInputElement : HTMLElement
	{
		internal HTMLInputElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.InputTag, prefix, 3)
		{
		}
	}
}
