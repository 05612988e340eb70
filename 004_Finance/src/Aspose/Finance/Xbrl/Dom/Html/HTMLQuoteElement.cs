using System;

namespace Aspose.Finance.Xbrl.Dom.Html
{
	/// <summary>
	/// Represents the &lt;q&gt; and &lt;blockquote&gt; elements in an HTML document.
	/// </summary>
	public class HTMLQuoteElement : HTMLElement
	{
		/// <summary>
		/// Flag 2 is set only when the tag name ends with the quote suffix. Otherwise the flags are
		/// 0.
		/// </summary>
		internal HTMLQuoteElement(Document doc, string localName = null, string prefix = null)
			: base(doc, localName ?? XbrlNames.QuoteTag, prefix, (localName ?? XbrlNames.QuoteTag).EndsWith(XbrlNames.QuoteSuffix) ? 2 : 0)
		{
		}
	}
}
