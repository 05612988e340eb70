namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;dl&gt; element in an HTML document.
	/// </summary>
	public class HTMLDListElement : HTMLElement
	{
		internal HTMLDListElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.DefinitionListTag, prefix, 2)
		{
		}
	}
}
