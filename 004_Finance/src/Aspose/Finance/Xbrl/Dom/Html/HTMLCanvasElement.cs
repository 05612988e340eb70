namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;canvas&gt; element in an HTML document.
	/// </summary>
	public class HTMLCanvasElement : HTMLElement
	{
		internal HTMLCanvasElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.CanvasTag, prefix, 0)
		{
		}
	}
}
