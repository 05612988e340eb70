namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;map&gt; element in an HTML document.
	/// </summary>
	public class HTMLMapElement : HTMLElement
	{
		internal HTMLMapElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.MapTag, prefix, 0)
		{
		}
	}
}
