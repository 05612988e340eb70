/*
 * A matcher whose constructor registers four child matchers, one start byte sequence and one end
 * byte sequence, the sequences built from ASCII-encoded strings. As children report through
 * Accept, each result is appended to the entries list. An Evaluator3 adds its writer directly,
 * ContentBlock and NodeTree2 each add one embedded named value, and TextBlockVisitor adds two, one
 * for its text node and one for its image node. Entries stay null until ResetState or SetEntries
 * runs.
 */
using System.Text;

internal sealed class SummaryBuilder : ParentBase
{
	private byte[] payload;

	private StateHolder2 entries;

	public SummaryBuilder(BufferState A_0)
		: base(A_0, null)
	{
		ByteMatcher[] A_ = new ByteMatcher[4]
		{
			new ContentBlock(A_0, this),
			new TextBlockVisitor(A_0, this),
			new NodeTree2(A_0, this),
			new Evaluator3(A_0, this)
		};
		SetChildren(A_);
		endSequences = new byte[1][]
		{
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470607))
		};
		startSequences = new byte[1][]
		{
			Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470612))
		};
	}

	public byte[] GetPayload()
	{
		return payload;
	}

	public void SetPayload(byte[] A_0)
	{
		payload = A_0;
	}

	public StateHolder2 GetEntries()
	{
		return entries;
	}

	public void SetEntries(StateHolder2 A_0)
	{
		entries = A_0;
	}

	public void ReadPayload()
	{
		// Matching continues only when the end sequence is found from position 0. The first out
		// value is discarded and the second goes to the base matcher.
		if (TryMatchEnd(0, out var A_, out var A_2))
		{
			base.Match(A_2, out var A_3);
		}
	}

	public override void ResetState()
	{
		SetEntries(new StateHolder2());
		SetPayload(null);
		base.ResetState();
	}

	protected override void AdvanceIndex(int A_0)
	{
		base.AdvanceIndex(A_0);
	}

	public override void Accept(object A_0)
	{
		if (A_0 is Evaluator3 evaluator)
		{
			GetEntries().State().Add(evaluator.GetWriter());
		}
		else if (A_0 is ContentBlock block)
		{
			NamedValue5 item = new NamedValue5();
			item.SetName(StringDecoder2.GetString(1580470627));
			item.SetValue(block.GetContentStore());
			item.SetContext(FormatFlags.Embedded);
			GetEntries().State().Add(item);
		}
		else if (A_0 is NodeTree2 tree)
		{
			NamedValue5 item2 = new NamedValue5();
			item2.SetName(StringDecoder2.GetString(1580470536));
			item2.SetValue(tree.GetRootNode());
			item2.SetContext(FormatFlags.Embedded);
			GetEntries().State().Add(item2);
		}
		else if (A_0 is TextBlockVisitor visitor)
		{
			NamedValue5 item3 = new NamedValue5();
			item3.SetName(StringDecoder2.GetString(1580470550));
			item3.SetValue(visitor.GetTextNode());
			item3.SetContext(FormatFlags.Embedded);
			GetEntries().State().Add(item3);
			item3 = new NamedValue5();
			item3.SetName(StringDecoder2.GetString(1580470589));
			item3.SetValue(visitor.GetImageNode());
			item3.SetContext(FormatFlags.Embedded);
			GetEntries().State().Add(item3);
		}
		base.Accept(A_0);
	}
}
