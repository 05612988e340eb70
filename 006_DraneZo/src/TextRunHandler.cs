/*
 * Handles a block of lines indented by four or more in a Markdown-style parser. CanHandle decides
 * whether a line can open such a block and BuildStyle opens it. GetDefaultStyle then decides, line
 * by line, whether each following line continues the block. AddGroups joins the collected lines
 * and parses their inline content into the node's frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;


internal sealed class TextRunHandler : PageElementHandler
{
    /// <summary>
    /// Refuses when the current node's frame is a TargetWrapper. Otherwise it measures the leading
    /// run of CharClass.halg characters and adds the status value GetFirst(). At a total of 4 or
    /// more it accepts unless TryMatchChar succeeds; for example, an indent of 2 with GetFirst() of
    /// 2 reaches 4.
    /// </summary>
    public override bool CanHandle(IDocumentModel2 a)
    {
        HostObject node = a.PeekNode();
        if (node != null && node.GetFrame() is TargetWrapper)
        {
            return false;
        }
        using (TextCursor cursor = a.GetCursor().Mark(false))
        {
            IndexRange range = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.halg));
            if (TextExtensions3.MeasureIndent(cursor.GetSource().Slice(range)) + a.GetStatus().GetFirst() >= 4)
            {
                return !ReaderExtensions.TryMatchChar(cursor);
            }
        }
        return false;
    }

    public override SlotKey BuildStyle(IDocumentModel2 a)
    {
        SlotKey result;
        using (TextCursor cursor = a.GetCursor().Mark())
        {
            TextBuffer text = cursor.GetSource().SliceFrom(cursor.GetPosition());
            ObjectFactory9 renderer = a.GetRenderer();
            SlotKey status = a.GetStatus();
            // The node is created with the status value as its arity and gets the rest of the line
            // from the cursor position as its first child.
            a.PushNode(renderer.CreateAgnOfArity(status.GetFirst())).AddChild(text);
            result = SlotKey.KindFive;
        }
        return result;
    }

    /// <summary>
    /// If TryMatchChar succeeds, the rest of the line is added. Otherwise a line indented by 4 or
    /// more is added from where the scan began, so its indentation is kept.
    /// </summary>
    public override SlotKey GetDefaultStyle(HostObject a, IDocumentModel2 b)
    {
        using (TextCursor cursor = b.GetCursor().Mark())
        {
            if (ReaderExtensions.TryMatchChar(cursor))
            {
                a.AddChild(cursor.GetSource().SliceFrom(cursor.GetPosition()));
                return SlotKey.KindFive;
            }
            int position = cursor.GetPosition();
            IndexRange range = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.halg));
            if (TextExtensions3.MeasureIndent(cursor.GetSource().Slice(range)) < 4)
            {
                // Puts the cursor back where the indent scan began before reporting KindZero.
                cursor.Seek(position);
                return SlotKey.KindZero;
            }
            a.AddChild(cursor.GetSource().SliceFrom(position));
            return SlotKey.KindFive;
        }
    }

    public override void AddGroups(HostObject a, IDocumentModel2 b)
    {
        ICollection<TextBuffer> children = a.GetChildren();
        if (children.Count == 0)
        {
            return;
        }
        // All collected lines are joined into one buffer, so inline parsing sees them as a single
        // text.
        TextBuffer text = TextBuffer.Create(children.ToArray<TextBuffer>());
        VisitableNode2 frame = a.GetFrame();
        // The frame is cast explicitly, so a frame of another type throws InvalidCastException.
        MarkdownParser.ParseInlines(b, MarkdownParser.BasicProfile, text, (TreeNode18)frame);
    }
}
