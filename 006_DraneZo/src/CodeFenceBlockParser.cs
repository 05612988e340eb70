/// <summary>
/// Recognises and builds fenced code blocks in Markdown-style text. CanHandle checks a candidate
/// opening line: at most three leading spaces, then a run of three or more '~' or '`', and no
/// further fence character after it. BuildStyle turns that line into a fence node plus a code-block
/// node and pushes it onto the document. GetDefaultStyle then looks at one later line at a time: a
/// valid closing fence is stored as the block's secondary node and the host is released, and any
/// other line is appended to the host as raw text. AddGroups parses the collected lines as inline
/// content into the block.
/// </summary>
internal sealed class CodeFenceBlockParser : PageElementHandler
{
	public override bool CanHandle(IDocumentModel2 document)
	{
		using TextCursor cursor = document.GetCursor().Mark(false);
		FenceState state = new FenceState();
		// Up to three leading spaces are allowed, so a line such as "    ```" with four spaces is
		// rejected.
		if (ReaderExtensions.ReadWhileAny(cursor, ' ').GetLength() > 3)
		{
			return false;
		}
		state.FenceChar = cursor.PeekChar();
		if (state.FenceChar != '~' && state.FenceChar != '`')
		{
			return false;
		}
		// The opening run must be at least three characters long, so "``" fails.
		if (ReaderExtensions.ReadWhileAny(cursor, state.FenceChar).GetLength() < 3)
		{
			return false;
		}
		// Skips any info text after the run. If another fence character turns up, the line is
		// rejected, as in "``` a`b".
		ReaderExtensions.ReadWhile(cursor, state.IsNotFenceChar);
		if (cursor.PeekChar() == state.FenceChar)
		{
			return false;
		}
		return true;
	}

	public override SlotKey BuildStyle(IDocumentModel2 document)
	{
		using TextCursor cursor = document.GetCursor().Mark();
		TextBuffer range = cursor.GetSource();
		IndexRange indent = ReaderExtensions.ReadWhileAny(cursor, ' ');
		// The fence run is read using whichever character the cursor is on, and its length later
		// sets the minimum length of the closing fence.
		ValueRenderer node = document.GetRenderer().CreateFence(range, ReaderExtensions.ReadWhileAny(cursor, cursor.PeekChar()));
		if (!indent.IsEmpty())
		{
			node.LeadingItems().Add(document.GetRenderer().CreateTrivia(range, indent));
		}
		// The content starts right after the fence run, so the info text is part of it.
		TextBuffer endLocation = cursor.GetSource().SliceFrom(cursor.GetPosition());
		PairedTextNode node2 = document.GetRenderer().CreateCodeBlock(node, document.GetRenderer().CreateContent(endLocation));
		document.PushNode(node2);
		return SlotKey.KindFive;
	}

	public override SlotKey GetDefaultStyle(HostObject host, IDocumentModel2 document)
	{
		using TextCursor cursor = document.GetCursor().Mark();
		TextBuffer source = cursor.GetSource();
		int range = cursor.GetPosition();
		IndexRange addSuccess = ReaderExtensions.ReadWhileAny(cursor, ' ');
		if (addSuccess.GetLength() > 3)
		{
			// Every rejected case adds the whole line, starting from where it began (range,
			// leading spaces included), as block content.
			host.AddChild(source.SliceFrom(range));
			return SlotKey.KindFive;
		}
		// The fence character is taken from the first rendered character of the opening fence.
		char c = ((PairedTextNode)host.GetFrame()).GetPrimary().Render()[0];
		char c2 = cursor.PeekChar();
		if (c2 != c)
		{
			host.AddChild(source.SliceFrom(range));
			return SlotKey.KindFive;
		}
		IndexRange item = ReaderExtensions.ReadWhileAny(cursor, c2);
		// The closing run must be at least as long as the opening one. A block opened with four
		// backticks treats "```" as content.
		if (item.GetLength() < ((PairedTextNode)host.GetFrame()).GetPrimary().GetStyle().GetLength())
		{
			host.AddChild(source.SliceFrom(range));
			return SlotKey.KindFive;
		}
		IndexRange item2 = ReaderExtensions.ReadWhileAny(cursor, ' ', '\t');
		c2 = cursor.PeekChar();
		// Only spaces or tabs may follow the closing run, up to a line break or a zero character
		// that stands for end of input.
		if (c2 != '\r' && c2 != '\n' && c2 != 0)
		{
			host.AddChild(source.SliceFrom(range));
			return SlotKey.KindFive;
		}
		ValueRenderer node = document.GetRenderer().CreateFence(source, item);
		if (!addSuccess.IsEmpty())
		{
			node.LeadingItems().Add(document.GetRenderer().CreateTrivia(source, addSuccess));
		}
		if (!item2.IsEmpty())
		{
			node.TrailingItems().Add(document.GetRenderer().CreateTrivia(source, item2));
		}
		// Line-break characters after the closing fence become trailing trivia on the fence node.
		IndexRange item3 = ReaderExtensions.ReadWhile(cursor, CharClass.IsNewLine);
		if (!item3.IsEmpty())
		{
			node.TrailingItems().Add(document.GetRenderer().CreateTrivia(source, item3));
		}
		((PairedTextNode)host.GetFrame()).SetSecondary(node);
		host.Release();
		return SlotKey.KindFive;
	}

	/// <summary>
	/// Does nothing when no lines were collected. Otherwise it wraps the collected buffers in one
	/// TextBuffer and parses them with the standard profile into the block frame.
	/// </summary>
	public override void AddGroups(HostObject state, IDocumentModel2 processor)
	{
		System.Collections.Generic.ICollection<TextBuffer> delimiterRunPositions = state.GetChildren();
		if (delimiterRunPositions.Count == 0)
		{
			return;
		}
		TextBuffer[] delimiterRunPositions2 = System.Linq.Enumerable.ToArray(delimiterRunPositions);
		VisitableNode2 subject = state.GetFrame();
		MarkdownParser.ParseInlines(processor, MarkdownParser.StandardProfile, TextBuffer.Create(delimiterRunPositions2), (TreeNode18)subject);
	}

	/// <summary>
	/// Holds the fence character so that IsNotFenceChar can be passed to ReadWhile as a predicate.
	/// </summary>
	private sealed class FenceState
	{
		public char FenceChar;

		internal bool IsNotFenceChar(char value)
		{
			return !(value == FenceChar);
		}
	}
}
