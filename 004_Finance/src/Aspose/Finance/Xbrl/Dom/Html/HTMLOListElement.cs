namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;ol&gt; element in an HTML document.
	/// </summary>
	public class HTMLOListElement : HTMLElement
	{
		internal HTMLOListElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.OrderedListTag, prefix, 4098)
		{
		}
	}
}
