namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;param&gt; element in an HTML document.
	/// </summary>
	public class HTMLParamElement : HTMLElement
	{
		internal HTMLParamElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.ParamTag, prefix, 3)
		{
		}
	}
}
