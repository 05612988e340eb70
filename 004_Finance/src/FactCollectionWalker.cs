/*
 * Writes each fact of a given list in order, using the inline document or the instance depending
 * on IsInline. Items go to a new ItemFactWriter; tuples go to a TupleFactWalker, which writes
 * their nested facts the same way. Facts that are neither Item nor Tuple are skipped.
 */
using Aspose.Finance.Xbrl;

/// <summary>
/// Writes a list of facts
/// </summary>
internal sealed class FactCollectionWalker : XbrlDocumentAdapter
{
	/// <summary>
	/// Holds the caller's list itself, so changes made before WriteFacts are written.
	/// </summary>
	private System.Collections.Generic.List<Fact> facts;

	public FactCollectionWalker(XbrlInstance doc, System.Collections.Generic.List<Fact> facts) : base(doc)
	{
		this.facts = facts;
	}

	public FactCollectionWalker(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument doc, System.Collections.Generic.List<Fact> facts)
		: base(doc)
	{
		this.facts = facts;
	}

	internal void WriteFacts()
	{
		ItemFactWriter r = null;
		TupleFactWalker tr = null;
		foreach (Fact f in this.facts)
		{
			if (f is Item)
			{
				r = null;
				if (this.IsInline)
				{
					r = new ItemFactWriter(this.InlineDocument, f as Item);
				}
				else
				{
					r = new ItemFactWriter(this.Instance, f as Item);
				}
				r.Write();
			}
			else if (f is Tuple)
			{
				tr = null;
				if (this.IsInline)
				{
					tr = new TupleFactWalker(this.InlineDocument, f as Tuple);
				}
				else
				{
					tr = new TupleFactWalker(this.Instance, f as Tuple);
				}
				tr.WriteTupleFacts();
			}
		}
	}
}
