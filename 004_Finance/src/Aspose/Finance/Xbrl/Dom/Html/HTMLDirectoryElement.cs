namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;dir&gt; element in an HTML document.
	/// </summary>
	public class HTMLDirectoryElement : HTMLElement
	{
		internal HTMLDirectoryElement(Document doc, string prefix = null) 
			: base(doc, XbrlNames.DirectoryTag, prefix, 2)
		{
		}
	}
}
