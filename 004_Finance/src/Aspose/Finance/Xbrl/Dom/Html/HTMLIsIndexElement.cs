namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;isindex&gt; element in an HTML document.
	/// </summary>
	public class HTMLIsIndexElement : HTMLElement
	{
		internal HTMLIsIndexElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.IsIndexTag, prefix, 2)
		{
		}
	}
}
