namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents and unrecognized HTML element. This class is for internal usage only please see HTML4 specification.
	/// </summary>
	public class HTMLUnknownElement : HTMLElement
	{
		/// <summary>
		/// Takes any local name and passes no extra flags.
		/// </summary>
		internal HTMLUnknownElement(Document doc, string localName, string prefix = null) 
			: base(doc, localName, prefix, 0)
		{
		}
	}
}
