/*
 * Recognises inline links of the form [label](target title) and turns them into link nodes.
 * ScanNewLine runs on a '[' and records it as an Active opener delimiter. ParseBlock runs at the
 * closing bracket: it searches the delimiter history backwards for that opener, then reads the
 * parenthesised target and optional title. On success it moves the label's nodes into a new link
 * and deactivates earlier openers so links cannot nest. Any mismatch calls Restore, which rewinds
 * the cursor to where the attempt began and reports nothing consumed.
 */
using System;
using System.Collections.Generic;

internal sealed class BracketGroupParser : RenderNode, IBlockParser, IRenderRequest
{
    public StatusKey ParseBlock(ILinkedStyleSet state)
    {
        TextCursor cursor = state.GetCursor();
        TextBuffer source = cursor.GetSource();
        int start = cursor.GetPosition();
        // The current character is taken as the closing bracket; its range becomes the link's
        // close-bracket span.
        IndexRange closeBracket = ReaderExtensions.ReadOne(cursor);

        // find the nearest opening bracket
        LinkedListNode<DiagnosticContext> opener = state.GetHistory().Last;
        // Walks back from the newest history entry to the nearest one ending in '['. A null result
        // means no opener exists for this bracket.
        while (opener != null && TextExtensions.LastChar(opener.Value) != '[')
        {
            opener = opener.Previous;
        }
        if (opener == null)
        {
            return Restore(cursor, start);
        }
        // Only a single-character '[' counts as a link opener; longer delimiters ending in '[' are
        // refused.
        if (opener.Value.GetLength() != 1)
        {
            return Restore(cursor, start);
        }

        state.SetActiveDelimiter(opener.Value);
        // An opener cleared of Active by an earlier completed link cannot start a new one, so the
        // bracket stays plain text.
        if ((opener.Value.GetContext() & PortStatus.Active) != PortStatus.Active)
        {
            return Restore(cursor, start);
        }
        if ('(' != cursor.PeekChar())
        {
            return Restore(cursor, start);
        }

        IndexRange openParen = ReaderExtensions.ReadOne(cursor);
        // Text read before the target is kept as leading trivia on the target node, so no source
        // characters are lost.
        IndexRange leading = MarkupScanner.ReadLineTerminatedText(cursor);
        NodeChain target = MarkupScanner.ParseNode(cursor, state.GetFactory(), state);
        if (target == null)
        {
            return Restore(cursor, start);
        }
        if (!leading.IsEmpty())
        {
            target.LeadingItems().Insert(0, state.GetFactory().CreateTrivia(source, leading));
        }
        IndexRange trailing = MarkupScanner.ReadLineTerminatedText(cursor);
        if (!trailing.IsEmpty())
        {
            target.TrailingItems().Add(state.GetFactory().CreateTrivia(source, trailing));
        }

        Node7<FlatTextBuilder> title = MarkupScanner.ParseTitle(cursor, state);
        // A failed title abandons the link; a missing title is allowed since the title is optional.
        if (title.IsFailed())
        {
            return Restore(cursor, start);
        }
        IndexRange titleTrailing = MarkupScanner.ReadLineTerminatedText(cursor);
        // Trailing text after the title is attached only when a title exists; with no title it is
        // read past and not stored.
        if (!titleTrailing.IsEmpty() && title.HasValue())
        {
            title.GetValue().TrailingItems().Add(state.GetFactory().CreateTrivia(source, titleTrailing));
        }
        if (')' != cursor.PeekChar())
        {
            return Restore(cursor, start);
        }
        IndexRange closeParen = ReaderExtensions.ReadOne(cursor);

        // Emphasis delimiters opened after the '[' are resolved first, so they end up inside the
        // label rather than spanning the link.
        MarkdownParser.ProcessEmphasis(state, opener.Value);
        // Finds the child node whose owner is the opener delimiter, which is the node standing for
        // the '[' character itself.
        int index = state.GetChildren().FindIndex(child =>
        {
            PageCacheHost host = child as PageCacheHost;
            if (host == null)
            {
                return false;
            }
            return (object)host.GetOwner() == (object)opener.Value;
        });

        ContentNode4 link = state.GetFactory().CreateLink(
            state.GetFactory().CreateSpan(source, opener.Value.GetLocation()),
            state.GetFactory().CreateSpan(source, closeBracket),
            state.GetFactory().CreateSpan(source, openParen),
            target,
            title.GetValue(),
            state.GetFactory().CreateSpan(source, closeParen));

        // move the label's content into the link
        TreeNode18.ChildCollection children = link.GetChildren();
        // Every child after the '[' node is the label content. For example, with children [x, '[',
        // a, b] and index 1, a and b move into the link.
        for (int i = index + 1; i <= state.GetChildren().Count - 1; i++)
        {
            children.Add(TextExtensions.Normalize(state.GetChildren()[i]));
        }
        // Removes the '[' node and the moved label nodes in one step, so the link takes their
        // place at the end.
        state.GetChildren().RemoveRange(index, state.GetChildren().Count - index);
        state.GetChildren().Add(link);

        // links may not contain other links
        LinkedListNode<DiagnosticContext> earlier = opener;
        // Scans only entries before the opener and clears Active on one-character '[' delimiters,
        // so an enclosing bracket cannot later form an outer link.
        while ((earlier = earlier.Previous) != null)
        {
            if (earlier.Value.GetLength() == 1 && earlier.Value.GetResolvedOwner()[0] == '[')
            {
                DiagnosticContext context = earlier.Value;
                context.SetContext(context.GetContext() & ~PortStatus.Active);
            }
        }

        LinkedListNode<DiagnosticContext> next;
        // Drops every history entry after the opener, then the opener, since all of them were
        // consumed by this link.
        while ((next = opener.Next) != null)
        {
            state.GetHistory().Remove(next);
        }
        state.GetHistory().Remove(opener);
        state.SetActiveDelimiter(null);
        return StatusKey.Consumed;
    }

    public override bool IsNewLine(ParseContext2 context)
    {
        return context.GetCursor().PeekChar() == '[';
    }

    public override StatusKey ScanNewLine(ParseContext2 context)
    {
        IndexRange range = ReaderExtensions.ReadOne(context.GetCursor());
        // Marks the bracket as both an opener and Active; ParseBlock checks the Active flag before
        // accepting it.
        DiagnosticContext delimiter = new DiagnosticContext(context.GetSource(), range, PortStatus.Active | PortStatus.Opener);
        context.Append(delimiter);
        return StatusKey.Consumed;
    }

    /// <summary>
    /// Seeks back to the saved start position so the caller can retry other parsers from the same
    /// point.
    /// </summary>
    private StatusKey Restore(TextCursor cursor, int position)
    {
        cursor.Seek(position);
        return StatusKey.Empty;
    }
}
