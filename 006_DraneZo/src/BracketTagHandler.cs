/*
 * Recognises an image link written as "![", bracketed text, then a parenthesised destination with
 * an optional title, and turns it into one image node. IsNewLine spots the two-character opener,
 * and ScanNewLine consumes it and pushes an active opener delimiter. ParseBlock later walks the
 * delimiter history back to the nearest opener and parses "(destination title)". On success it
 * moves every child parsed after the opener into the new image node, then drops the opener and all
 * newer history entries. Any mismatch seeks the cursor back and returns StatusKey.Empty, so
 * nothing is consumed.
 */
using System;
using System.Collections.Generic;

internal sealed class BracketTagHandler : RenderNode, IBlockParser, IRenderRequest
{
	/// <summary>
	/// Holds the chosen history node so FindIndex can locate the child created for that opener. A
	/// child matches only if it is a PageCacheHost whose owner is that very delimiter object,
	/// compared by reference.
	/// </summary>
	private sealed class OpenerMatcher
	{
		public LinkedListNode<DiagnosticContext> currentNode;

		internal bool MatchesOpener(RenderProcessorBase item)
		{
			PageCacheHost host = item as PageCacheHost;
			return host != null && (object)host.GetOwner() == (object)currentNode.Value;
		}
	}

	public StatusKey ParseBlock(ILinkedStyleSet styles)
	{
		OpenerMatcher matcher = new OpenerMatcher();
		TextCursor cursor = styles.GetCursor();
		TextBuffer source = cursor.GetSource();
		int start = cursor.GetPosition();
		// The single character that triggered this call is consumed here, and its range becomes
		// one token of the image.
		IndexRange closeBracket = ReaderExtensions.ReadOne(cursor);
		matcher.currentNode = styles.GetHistory().Last;
		// Only the nearest entry ending in '[' is taken, so an older "![" sitting behind a plain
		// "[" is never reached and the check below rejects the match.
		while (matcher.currentNode != null && TextExtensions.LastChar(matcher.currentNode.Value) != '[')
		{
			matcher.currentNode = matcher.currentNode.Previous;
		}
		if (matcher.currentNode == null)
		{
			return Rewind(cursor, start);
		}
		// The opener must be exactly '!' followed by '[', so a plain "[" bracket cannot start an
		// image.
		if (matcher.currentNode.Value.GetLength() != 2 || matcher.currentNode.Value.GetResolvedOwner()[0] != '!' || matcher.currentNode.Value.GetResolvedOwner()[1] != '[')
		{
			return Rewind(cursor, start);
		}
		styles.SetOpener(matcher.currentNode.Value);
		// An opener without the Active flag cannot start an image; ScanNewLine sets that flag when
		// it pushes the opener.
		if ((matcher.currentNode.Value.GetContext() & PortStatus.Active) != PortStatus.Active)
		{
			return Rewind(cursor, start);
		}
		if ('(' != cursor.PeekChar())
		{
			return Rewind(cursor, start);
		}
		IndexRange openParen = ReaderExtensions.ReadOne(cursor);
		// Text between '(' and the destination is kept as leading trivia of the destination rather
		// than discarded.
		IndexRange leading = MarkupScanner.ReadLineTerminatedText(cursor);
		NodeChain link = MarkupScanner.ParseNode(cursor, styles.GetNodeFactory(), styles);
		if (link == null)
		{
			return Rewind(cursor, start);
		}
		if (!leading.IsEmpty())
		{
			link.LeadingItems().Insert(0, styles.GetNodeFactory().CreateTrivia(source, leading));
		}
		IndexRange trailing = MarkupScanner.ReadLineTerminatedText(cursor);
		if (!trailing.IsEmpty())
		{
			link.TrailingItems().Add(styles.GetNodeFactory().CreateTrivia(source, trailing));
		}
		Node7<FlatTextBuilder> title = MarkupScanner.ParseTitle(cursor, styles);
		// A failed title rejects the whole link; a missing title is allowed.
		if (title.IsFailed())
		{
			return Rewind(cursor, start);
		}
		IndexRange titleTrailing = MarkupScanner.ReadLineTerminatedText(cursor);
		// Text after the title is attached only when a title exists; with no title it is consumed
		// but not kept.
		if (!titleTrailing.IsEmpty() && title.HasValue())
		{
			title.GetValue().TrailingItems().Add(styles.GetNodeFactory().CreateTrivia(source, titleTrailing));
		}
		if (')' != cursor.PeekChar())
		{
			return Rewind(cursor, start);
		}
		IndexRange closeParen = ReaderExtensions.ReadOne(cursor);
		// Emphasis is processed while the children still sit in the parent list, before they move
		// into the image.
		MarkdownParser.ProcessEmphasis(styles, matcher.currentNode.Value);
		int openerIndex = styles.GetChildren().FindIndex(new Predicate<RenderProcessorBase>(matcher.MatchesOpener));
		DocumentSection3 image = styles.GetNodeFactory().CreateImage(styles.GetNodeFactory().CreateToken(source, matcher.currentNode.Value.GetLocation()), styles.GetNodeFactory().CreateToken(source, closeBracket), styles.GetNodeFactory().CreateToken(source, openParen), link, title.GetValue(), styles.GetNodeFactory().CreateToken(source, closeParen));
		TreeNode18.ChildCollection children = image.GetChildren();
		// Example: with children [text, opener node, "a", "b"] and openerIndex 1, "a" and "b" are
		// normalised into the image, indexes 1 to 3 are removed, and the list becomes [text,
		// image].
		for (int i = openerIndex + 1; i <= styles.GetChildren().Count - 1; i++)
		{
			children.Add(TextExtensions.Normalize(styles.GetChildren()[i]));
		}
		styles.GetChildren().RemoveRange(openerIndex, styles.GetChildren().Count - openerIndex);
		styles.GetChildren().Add(image);
		LinkedListNode<DiagnosticContext> next;
		// Every history entry newer than the opener is removed, then the opener itself, so no
		// later closer can pair with them.
		while ((next = matcher.currentNode.Next) != null)
		{
			styles.GetHistory().Remove(next);
		}
		styles.GetHistory().Remove(matcher.currentNode);
		styles.SetOpener(null);
		return StatusKey.Handled;
	}

	public override bool IsNewLine(ParseContext2 context)
	{
		if (context.GetCursor().PeekChar() != '!')
		{
			return false;
		}
		return context.GetCursor().PeekChar(1) == '[';
	}

	public override StatusKey ScanNewLine(ParseContext2 context)
	{
		IndexRange range = ReaderExtensions.ReadCount(context.GetCursor(), 2);
		DiagnosticContext opener = new DiagnosticContext(context.GetSource(), range, PortStatus.Active | PortStatus.Opener);
		context.PushDelimiter(opener);
		return StatusKey.Handled;
	}

	/// <summary>
	/// Seeking back to the start undoes everything read, including the trigger character, so the
	/// caller can try other handling.
	/// </summary>
	private StatusKey Rewind(TextCursor cursor, int position)
	{
		cursor.Seek(position);
		return StatusKey.Empty;
	}
}
