namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;template&gt; element in an HTML document.
	/// </summary>
	public class HTMLTemplateElement : HTMLElement
	{
		internal HTMLTemplateElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.TemplateTag, prefix, 49218)
		{
		}
	}
}
