namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;address&gt; element in an HTML document.
	/// </summary>
	public class HTMLAddressElement : HTMLElement
	{
		internal HTMLAddressElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.AddressTag, prefix, 2)
		{
		}
	}
}
