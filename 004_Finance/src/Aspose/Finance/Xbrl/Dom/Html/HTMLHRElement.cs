namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;hr/&gt; element in an HTML document.
	/// </summary>
	public class HTMLHRElement : HTMLElement
	{
		internal HTMLHRElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.HorizontalRuleTag, prefix, 3)
		{
		}
	}
}
