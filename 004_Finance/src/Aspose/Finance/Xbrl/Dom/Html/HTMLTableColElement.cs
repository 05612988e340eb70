namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;col&gt; element in an HTML document.
	/// </summary>
	public class HTMLTableColElement : HTMLElement
	{
		internal HTMLTableColElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ColTag, prefix, 3)
		{
		}
	}
}
