namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;option&gt; element in an HTML document.
	/// </summary>
	public class HTMLOptionElement : HTMLElement
	{
		internal HTMLOptionElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.OptionTag, prefix, 8240)
		{
		}
	}
}
