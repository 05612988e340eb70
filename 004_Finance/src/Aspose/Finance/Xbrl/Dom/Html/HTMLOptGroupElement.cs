namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;optgroup&gt; element in an HTML document.
	/// </summary>
	public class HTMLOptGroupElement : HTMLElement
	{
		internal HTMLOptGroupElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.OptGroupTag, prefix, 8240)
		{
		}
	}
}
