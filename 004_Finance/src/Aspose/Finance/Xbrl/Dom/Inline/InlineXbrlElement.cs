namespace Aspose.Finance.Xbrl.Dom.Inline
{
	/// <summary>
	/// Represents a base Inline Xbrl element that can be overriden/extended by derived Inline Xbrl elements.
	/// </summary>
	public class InlineXbrlElement : Element
	{
		/// <summary>
		/// Every inline element uses one fixed namespace, and flag 268435456 is added to any flags
		/// passed in.
		/// </summary>
		internal InlineXbrlElement(Document doc, string localName, string prefix = null, int flags = 0) 
			: base(doc, localName, prefix, XbrlNames2.XbrlToken70, flags | 268435456)
		{
		}

		internal override Node CloneNode(bool deep)
		{
			InlineXbrlElement node = null;
			// Only an inline document can create the replacement node.
			if (this.OwnerDocument is Aspose.Finance.Xbrl.Inline.InlineXbrlDocument)
			{
				node = (this.OwnerDocument as Aspose.Finance.Xbrl.Inline.InlineXbrlDocument).CreateInlineXbrlElement(this.LocalName, this.Prefix);
			}
			this.CopyStateTo(node, deep);
			return node;
		}
	}
}
