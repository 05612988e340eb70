namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;head&gt; element in an HTML document.
	/// </summary>
	public class HTMLHeadElement : HTMLElement
	{
		internal HTMLHeadElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.HeadTag, prefix, 2)
		{
		}
	}
}
