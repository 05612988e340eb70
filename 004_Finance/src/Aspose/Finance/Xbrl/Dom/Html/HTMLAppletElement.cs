namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;applet&gt; element in an HTML document.
	/// </summary>
	public class HTMLAppletElement : HTMLElement
	{
		internal HTMLAppletElement(Document doc, string prefix = null)
			: base(doc, XbrlNames.AppletTag, prefix, 66)
		{
		}
	}
}
