namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;form&gt; element in an HTML document.
	/// </summary>
	public class HTMLFormElement : HTMLElement
	{
		internal HTMLFormElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.FormTag, prefix, 2)
		{
		}
	}
}
