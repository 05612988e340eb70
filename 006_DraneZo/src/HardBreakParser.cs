/*
 * Recognises a line made of '-' or '=' characters under an open node whose frame is a
 * TargetWrapper, and turns that node into a heading, in the manner of Markdown's underlined
 * headings. CanHandle only inspects the line. BuildStyle consumes the marker line, wraps it with
 * its indent, trailing blanks and line ending as trivia, and moves the earlier node's lines under
 * a new heading node. AddGroups later parses those lines as inline content.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class HardBreakParser : PageElementHandler
{
    public override bool CanHandle(IDocumentModel2 model)
    {
        using (TextCursor cursor = model.GetCursor().Mark(false))
        {
            TextBuffer source = cursor.GetSource();
            IndexRange indent = ReaderExtensions.ReadWhile(cursor, new System.Func<char, bool>(CharClass.IsWhitespace));
            // Indentation of four or more columns rules the line out.
            if (TextExtensions3.MeasureIndent(source.Slice(indent)) > 3)
            {
                return false;
            }

            char marker = cursor.PeekChar();
            switch (marker)
            {
                case '-':
                case '=':
                    // Consumes the whole run of the same marker, so "-=" stops at the '='; what
                    // follows must then pass TryMatchChar.
                    ReaderExtensions.ReadWhileAny(cursor, new char[]
                    {
                        marker
                    });
                    if (!ReaderExtensions.TryMatchChar(cursor))
                    {
                        return false;
                    }

                    HostObject current = model.PeekNode();
                    // Only a node with a TargetWrapper frame can become a heading, and not when
                    // the model's last node has a SerializableStructure frame.
                    if (current != null && (object)current.GetFrame() is TargetWrapper)
                    {
                        if ((object)System.Linq.Enumerable.Last<HostObject>(model.GetNodes()).GetFrame() is SerializableStructure)
                        {
                            return false;
                        }

                        return true;
                    }
                    return false;
            }
            return false;
        }
    }

    public override SlotKey BuildStyle(IDocumentModel2 model)
    {
        TextBuffer source;
        TextCursor cursor;
        HostObject current;
        HardBreakParser.LineAppender appender = new HardBreakParser.LineAppender();
        cursor = model.GetCursor().Mark();
        source = cursor.GetSource();
        ValueRenderer markerNode;
        FormulaField heading;
        int lineEndingLength;
        IndexRange indent = ReaderExtensions.ReadWhile(cursor, new System.Func<char, bool>(CharClass.IsWhitespace));
        char marker = cursor.PeekChar();
        // The same run CanHandle accepted becomes the marker node, with any indent attached before
        // it as trivia.
        IndexRange markerRange = ReaderExtensions.ReadWhileAny(cursor, new char[]
        {
            marker
        });
        markerNode = model.GetRenderer().CreateMarker(source, markerRange);
        if (!indent.IsEmpty())
        {
            markerNode.LeadingItems().Add(model.GetRenderer().CreateTrivia(source, indent));
        }

        // Spaces, tabs and vertical tabs after the run become trailing trivia of the marker, not
        // part of it.
        IndexRange trailing = ReaderExtensions.ReadWhileAny(cursor, new char[]
        {
            ' ',
            '\t',
            '\u000B'
        });
        if (!trailing.IsEmpty())
        {
            markerNode.TrailingItems().Add(model.GetRenderer().CreateTrivia(source, trailing));
        }

        heading = model.GetRenderer().CreateHeading(markerNode);
        // The first line's ending, when present, is cut from the end of the source and attached
        // after the heading.
        lineEndingLength = source.GetLines()[0].GetLineEndingLength();
        if (lineEndingLength != 0)
        {
            heading.TrailingItems().Add(model.GetRenderer().CreateTrivia(source, new IndexRange(source.Length() - lineEndingLength, lineEndingLength)));
        }

        current = model.PeekNode();
        System.Collections.Generic.ICollection<TextBuffer> children = current.GetChildren();
        if (current != null)
        {
            // The earlier node's leading trivia moves onto the heading so it stays in the tree.
            System.Linq.Enumerable.ToList<VisitableElement>((System.Collections.Generic.IEnumerable<VisitableElement>)current.GetFrame().LeadingItems()).ForEach(new System.Action<VisitableElement>(heading.LeadingItems().Add));
        }

        current.Attach();
        // The lines collected before Attach are replayed into the pushed heading, which then holds
        // the underlined text.
        appender.Target = model.PushNode(heading);
        System.Linq.Enumerable.ToList<TextBuffer>((System.Collections.Generic.IEnumerable<TextBuffer>)children).ForEach(new System.Action<TextBuffer>(appender.AppendLine));
        appender.Target.Release();
        return SlotKey.KindFive;
    }

    /// <summary>
    /// Carries the target so AppendLine can be passed to ForEach as a method group.
    /// </summary>
    private sealed class LineAppender
    {
        public HostObject Target;
        internal void AppendLine(TextBuffer line)
        {
            Target.AddChild(line);
        }
    }

    public override void AddGroups(HostObject host, IDocumentModel2 model)
    {
        System.Collections.Generic.List<RenderNode> parsers;
        System.Collections.Generic.ICollection<TextBuffer> children = host.GetChildren();
        // A heading with no lines gets no inline content.
        if (children.Count == 0)
        {
            return;
        }

        RenderNode continuationParser;
        TextOperatorBase lastChild;
        TextBuffer content = TextBuffer.Create(System.Linq.Enumerable.ToArray<TextBuffer>((System.Collections.Generic.IEnumerable<TextBuffer>)children));
        VisitableNode2 frame = host.GetFrame();
        parsers = System.Linq.Enumerable.ToList<RenderNode>(model.GetInlineParsers());
        // The line continuation parser is swapped in place for a WhitespaceSkipper, or a skipper
        // goes first when none exists, so the joined lines are parsed without that parser.
        continuationParser = parsers.Find(new System.Predicate<RenderNode>((RenderNode parser) => (object)parser is LineContinuationParser));
        if (continuationParser != null)
        {
            int index = parsers.IndexOf(continuationParser);
            parsers[index] = (RenderNode)new WhitespaceSkipper();
        }
        else
        {
            parsers.Insert(0, (RenderNode)new WhitespaceSkipper());
        }

        MarkdownParser.ParseInlines(model, (System.Collections.Generic.IEnumerable<RenderNode>)parsers, content, (TreeNode18)frame);
        FormulaField heading = (FormulaField)(object)host.GetFrame();
        // The last inline child is taken off the heading and set as its sink instead.
        lastChild = (TextOperatorBase)(object)heading.LastChild();
        heading.RemoveChild(lastChild);
        heading.SetSink(lastChild);
    }
}
