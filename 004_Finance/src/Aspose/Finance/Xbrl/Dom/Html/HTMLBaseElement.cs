namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;base&gt; element in an HTML document.
	/// </summary>
	public class HTMLBaseElement : HTMLElement
	{
		internal HTMLBaseElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.BaseTag, prefix, 3)
		{
		}
	}
}
