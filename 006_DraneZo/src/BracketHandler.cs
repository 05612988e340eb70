/*
 * Resolves bracketed groups. Filter records an opener for each '[', and CreateToken, run at a
 * closer, walks back through the context's opener list to the nearest '['. It can read a second
 * bracketed label, checks the resulting text with the context, and replaces the inline items after
 * the opener with one group node. After that it clears a flag on earlier '[' openers and drops the
 * matched opener and every opener after it. A failure at any step rewinds the stream to where the
 * attempt began.
 */
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 108
internal sealed class BracketHandler : ElementFilter, IBracketHandler, ITokenFactory
{
	public FilterResult CreateToken(ParseContext2 context)
	{
		CharStream stream = context.GetDocumentLocation();
		SourceLocation location = stream.dbun();
		int start = stream.dbuo();
		CharSequence closer = SequenceFilter.egho(stream);

		// The walk starts from the newest opener, so the innermost unmatched '[' is the one taken.
		var opener = context.__ne8c1890a358721ddf46d74f5().Last;
		while (opener != null)
		{
			if (CharHelpers.fehs(opener.Value) == '[')
				break;
            opener = opener.Previous;
		}
		if (opener == null)
			return Reject(stream, start);
		// An opener whose giaz() is not 1, or whose Active flag has been cleared, rejects the
		// closer rather than searching further back.
		if (opener.Value.giaz() != 1)
			return Reject(stream, start);
		context.__n9a1137e6ed7ecd577009189c(opener.Value);
		if ((opener.Value.giax() & TagState.Active) != TagState.Active)
			return Reject(stream, start);

		CharSequence prefix = CharSequence.bllw();
		CharSequence label = CharSequence.bllw();
		CharSequence suffix = CharSequence.bllw();
		// A '[' directly after the closer starts a label; if no ']' follows it, the whole match is
		// rewound, not only the label.
		if ('[' == stream.dbur())
		{
			prefix = SequenceFilter.egho(stream);
			label = Lexer.djwk(stream);
			if (']' != stream.dbur())
				return Reject(stream, start);
			suffix = SequenceFilter.egho(stream);
		}

		List2 labelNodes = null;
		if (!label.blls())
		{
			labelNodes = context.GetHistory().dfdk();
			labelNodes.bhbz(context.GetHistory().dfcz((SourceLocation)location, (CharSequence)label));
		}
		// The opener is found in the item list by comparing each Opener's fubs() with the opener
		// node by reference.
		int openerIndex = context.__nb206a7af756cfca98bc720ac().FindIndex(item => (object)((item as Opener)?.fubs()) == (object)opener.Value);
		string text;
		// With no label, the text comes from the items after the opener, joined in order.
		if (labelNodes != null)
			text = Builder.bhcu((Node)labelNodes);
		else
		{
			var builder = Pool.fwzu();
			for (int i = openerIndex + 1; i <= context.__nb206a7af756cfca98bc720ac().Count - 1; i++)
			{
				builder.Append((object)CharHelpers.fehq(context.__nb206a7af756cfca98bc720ac()[i]));
			}
			text = Builder.bhcu(builder.ToString());
			Pool.fwzv(builder);
		}
		if (!context.__nb35da49236674740edafecda(text))
		{
			return Reject(stream, start);
		}
		Shifter.caqj(context, opener.Value);
		// The index is looked up again after Shifter.caqj, because that call works on the same
		// context and opener and may move items.
		openerIndex = context.__nb206a7af756cfca98bc720ac().FindIndex(item => (object)((item as Opener)?.fubs()) == (object)opener.Value);
		Group2 group;
		List2 contentNodes = context.GetHistory().dfdk();
		for (int j = openerIndex + 1; j <= context.__nb206a7af756cfca98bc720ac().Count - 1; j++)
		{
			contentNodes.bhbz(CharHelpers.fehq(context.__nb206a7af756cfca98bc720ac()[j]));
		}

		group = context.GetHistory().dfdi(context.GetHistory().dfcy((SourceLocation)location, opener.Value.gibb()), contentNodes, context.GetHistory().dfcy((SourceLocation)location, (CharSequence)closer), !prefix.blls() ? context.GetHistory().dfcy((SourceLocation)location, (CharSequence)prefix) : null, labelNodes, !suffix.blls() ? context.GetHistory().dfcy((SourceLocation)location, (CharSequence)suffix) : null);

		// Everything from the opener to the end of the list is replaced by the single group, so
		// its content is no longer a separate item.
		context.__nb206a7af756cfca98bc720ac().RemoveRange(openerIndex, context.__nb206a7af756cfca98bc720ac().Count - openerIndex);
		context.__nb206a7af756cfca98bc720ac().Add((ComponentBase)group);

		var previous = opener;

		while ((previous = previous.Previous) != null)
		{
			if (previous.Value.giaz() == 1 && previous.Value.gibd()[0] == '[')
			{
				var openerNode = previous.Value;
				// Each earlier '[' opener has its lowest TagState bit cleared.
				openerNode.giay(openerNode.giax() & (TagState)~1);
			}
		}

		var next = opener.Next;
		// Next is read from opener each pass, so this loop empties every opener after the matched
		// one before the opener itself is removed.
		while ((next = opener.Next) != null)
		{
			context.__ne8c1890a358721ddf46d74f5().Remove(next);
		}
		context.__ne8c1890a358721ddf46d74f5().Remove(opener);
		context.__n9a1137e6ed7ecd577009189c(null);

		return FilterResult.Matched;
	}

	public override bool IsMatch(IDocumentNode3 node)
	{
		return node.GetDocumentLocation().dbur() == '[';
	}

	public override FilterResult Filter(IDocumentNode3 node)
	{
		CharSequence text = SequenceFilter.egho(node.GetDocumentLocation());
		TagState state = TagState.Active | TagState.Opener;
		Node4 openerNode = new Node4(node.GetStyleSheet(), text, state);
		node.AttachEvent(openerNode);
		return FilterResult.Matched;
	}

	private FilterResult Reject(CharStream stream, int start)
    {
        // The stream goes back to the start offset it had on entry, so a failed attempt uses up no
        // input.
        stream.__n857df5937e211f9646b0ab14(start);
        return FilterResult.Failed;
    }
}

#pragma warning restore 108
