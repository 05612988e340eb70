namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;div&gt; element in an HTML document.
	/// </summary>
	public class HTMLDivElement : HTMLElement
	{
		internal HTMLDivElement(Document doc, string prefix = null)
			: base(doc, XbrlNames.DivTag, prefix, 2)
		{
		}
	}
}
