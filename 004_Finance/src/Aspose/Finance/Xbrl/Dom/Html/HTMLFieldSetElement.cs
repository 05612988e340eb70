namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;fieldset&gt; element in an HTML document.
	/// </summary>
	public class HTMLFieldSetElement : HTMLElement
	{
		internal HTMLFieldSetElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.FieldSetTag, prefix, 2)
		{
		}
	}
}
