/*
 * Writes every fact nested in one tuple, like FactCollectionWalker does for a list: items through
 * a new ItemFactWriter, child tuples through a new TupleFactWalker that recurses into them. Each
 * writer targets the inline document or the instance depending on IsInline. Other facts are
 * skipped, and recursion depth follows tuple nesting.
 */
using Aspose.Finance.Xbrl;

/// <summary>
/// Writes the facts of a tuple
/// </summary>
internal sealed class TupleFactWalker : XbrlDocumentAdapter
{
	private Tuple tuple;
	
	public TupleFactWalker(XbrlInstance doc, Tuple tuple) : base(doc)
	{
		this.tuple = tuple;
	}

	public TupleFactWalker(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument doc, Tuple tuple)
		: base(doc)
	{
		this.tuple = tuple;
	}

	internal void WriteTupleFacts()
	{
		ItemFactWriter r = null;
		TupleFactWalker tr = null;
		foreach (Fact f in this.tuple.Facts)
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
