namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;label&gt; element in an HTML document.
	/// </summary>
	public class HTMLLabelElement : HTMLElement
	{
		internal HTMLLabelElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.LabelTag, prefix, 0)
		{
		}
	}
}
