/*
 * Recognizes an inline construct opened by "![" using a delimiter history, in the style of
 * Markdown inline parsing. IsNewLine detects "![" at the cursor, and ScanNewLine consumes both
 * characters and pushes a DiagnosticContext flagged Active and Opener. ParseBlock later consumes
 * one closing character and finds the nearest opener in the request's history. It then reads an
 * optional bracketed label and wraps the child nodes produced since the opener into one node built
 * by the request's factory. Each rejection rewinds the cursor through Restore and returns
 * StatusKey.Empty, leaving children and history unchanged.
 */
using System.Collections.Generic;

#pragma warning disable CS9113 // Параметр не прочитан.


internal sealed class BracketTagParser : RenderNode, IBlockParser, IRenderRequest
{
	public StatusKey ParseBlock(ILinkedStyleSet request)
	{
		var text = request.__n74b1fb1dc4916e6590343cda();
		var source = text.GetSource();
        var position = text.GetPosition();
		var start = ReaderExtensions.ReadOne(text);

		// The search walks back from the newest entry, and the first entry ending in '[' wins. In
		// "![a [b]", the inner "[" is found first and fails the "![" test below, so the closer is
		// rejected instead of reaching the outer opener.
		var anchor = request.GetHistory().Last;
		while (anchor != null)
		{
			if (TextExtensions.LastChar(anchor.Value) == '[')
            {
				break;
            }

			anchor = anchor.Previous;
        }

		if (anchor == null)
        {
            return Restore(text, position);
        }

		if (anchor.Value.GetLength() != 2
			|| anchor.Value.GetResolvedOwner()[0] != '!'
			|| anchor.Value.GetResolvedOwner()[1] != '[')
        {
            return Restore(text, position);
        }

		request.__n873babe17b8e248c17472c01(anchor.Value);

		if ((anchor.Value.GetContext() & PortStatus.Active) != PortStatus.Active)
        {
            return Restore(text, position);
        }

        var labelOpen = IndexRange.Empty();
        var label = IndexRange.Empty();
        var labelClose = IndexRange.Empty();
        // The label is optional, but a '[' without a following ']' rejects the whole construct.
        if ('[' == text.PeekChar())
		{
			labelOpen = ReaderExtensions.ReadOne(text);
			label = MarkupScanner.ReadBracketedToken(text);

            if (']' != text.PeekChar())
            {
				return Restore(text, position);
            }

            labelClose = ReaderExtensions.ReadOne(text);
		}

        GroupCollection2? labelNodes = null;
        if (!label.IsEmpty())
        {
			labelNodes = request.__n39d70d282e2ae6bfd5bfe4bc()
				.fvot();

			labelNodes.AppendChild(
				request.__n39d70d282e2ae6bfd5bfe4bc().fvoi(source, label));
		}

		MarkdownParser.ProcessEmphasis(request, anchor.Value);
        // Finds the child node owned by the opener; every child after it becomes the construct's
        // content.
        var last = request.GetChildren().FindIndex(x => x is PageCacheHost host && (object)host.GetOwner() == anchor.Value);

		var ks20 = request
			.__n39d70d282e2ae6bfd5bfe4bc()
			.fvot();
        for (var i = last + 1; i <= request.GetChildren().Count - 1; i++)
        {
	        ks20.AppendChild(TextExtensions.Normalize(request.GetChildren()[i]));
		}

		var ks21 = request.__n39d70d282e2ae6bfd5bfe4bc();

		var destinationNode = ks21.fvpe(
			ks21.fvoh(source, anchor.Value.GetLocation()),
			ks21.fvoh(source, start),
			!labelOpen.IsEmpty() ? ks21.fvoh(source, labelOpen) : null,
			labelNodes,
			!labelClose.IsEmpty() ? ks21.fvoh(source, labelClose) : null);

		var ks22 = destinationNode.GetChildren();

		for (var i = last + 1; i <= request.GetChildren().Count - 1; i++)
		{
			ks22.Add(TextExtensions.Normalize(request.GetChildren()[i]));
		}

		// The rendered node can be vetoed here; nothing has been removed yet, so a rewind is
		// enough.
		if (!request.__ndce8b87ed581c8b76bb38933(destinationNode.RenderToString()))
        {
            return Restore(text, position);
        }

        // Replaces the opener node and everything after it with the new node: children [x, opener,
        // a, b] with last = 1 become [x, node].
        request.GetChildren().RemoveRange(last, request.GetChildren().Count - last);
		request.GetChildren().Add(destinationNode);

		LinkedListNode<DiagnosticContext>? last2;

		// Entries newer than the anchor are dropped, then the anchor itself, so delimiters inside
		// the construct cannot pair later.
		while ((last2 = anchor.Next) != null)
		{
			request.GetHistory().Remove(last2);
		}

		request.GetHistory().Remove(anchor);

		request.__n873babe17b8e248c17472c01(null);
		return StatusKey.fpur;
	}

	public override bool IsNewLine(ParseContext2 state)
    {
	    if (state.__n74b1fb1dc4916e6590343cda().PeekChar() != '!')
        {
            return false;
        }

		return state.__n74b1fb1dc4916e6590343cda().PeekChar(1) == '[';
	}

	public override StatusKey ScanNewLine(ParseContext2 state)
	{
        var pos = ReaderExtensions.ReadCount(state.__n74b1fb1dc4916e6590343cda(), 2);
	    var opener = new DiagnosticContext(state.__n7b51638aa412af78f1d99484(), pos, PortStatus.Active | PortStatus.Opener);
		state.__n72e6ed4ee229fc2652542484(opener);
		return StatusKey.fpur;
	}
    
	private StatusKey Restore(TextCursor text, int position)
	{
		text.Seek(position);
		return StatusKey.Empty;
	}
}
