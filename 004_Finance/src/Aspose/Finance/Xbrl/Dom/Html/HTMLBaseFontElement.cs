namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;basefont&gt; element in an HTML document.
	/// </summary>
	public class HTMLBaseFontElement : HTMLElement
	{
		internal HTMLBaseFontElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.BaseFontTag, prefix, 3)
		{
		}
	}
}
