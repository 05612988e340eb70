namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents the &lt;ix:continuation&gt; element in an HTML document.
	/// </summary>
	public class InlineXbrlContinuationElement : InlineXbrlElement
	{
		/// <summary>
		/// All flags come from the inline base class.
		/// </summary>
		internal InlineXbrlContinuationElement(Document doc, string prefix = null)
			: base(doc, XbrlNames.ContinuationTag, prefix, 0)
		{
		}
	}
}
