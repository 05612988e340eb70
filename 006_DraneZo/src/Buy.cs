/*
 * Checks for and builds a bracketed check marker ("[ ]", "[x]" or "[X]") at the start of the
 * current node, and maps text offsets back through nested buffers. TaskListBlockParser.CanHandle
 * only peeks at the cursor and the top node, and BuildStyle relies on CanHandle having passed.
 * BuildStyle consumes the marker and swaps the top HandlerAdapter node for a new item that carries
 * the marker label. It then hands control to the model's TypeCheckHandler. The remaining overrides
 * forward to that same handler whenever a node's frame is a TargetWrapper. SpanExtensions widens
 * IndexRange values and resolves an offset down through SlicedTextBuffer and ChainedTextReader
 * layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TaskListBlockParser : ProcessorBase3
{
    public override bool CanHandle(IDocumentModel2 model)
    {
        // The cursor lives in a using block, so it is disposed on each of the early returns below.
        using (TextCursor cursor = model.GetCursor().Mark(false))
        {
            TextBuffer source = cursor.GetSource();

            IndexRange indent = ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsWhitespace));

            // More than three columns of leading whitespace rejects the candidate; for example,
            // four spaces measure 4 and return false.
            if (TextExtensions3.MeasureIndent(source.Slice(indent)) > 3)
            {
                return false;
            }

            char current = cursor.NextChar();

            if (current != '[')
            {
                return false;
            }

            current = cursor.NextChar();

            // The middle character may only be a space, 'x' or 'X'.
            if ((current != ' ') && (current != 'x') && (current != 'X'))
            {
                return false;
            }

            current = cursor.NextChar();

            if (current != ']')
            {
                return false;
            }

            current = cursor.NextChar();

            // The closing bracket must be followed by a space or tab, so "[x]a" is rejected.
            if (
                (current != ' ')
                    &&
                (current != '\t')
                )
            {
                return false;
            }

            if (ReaderExtensions.TryMatchChar(cursor))
            {
                return false;
            }

            // The top node must have a HandlerAdapter frame with no children yet, so the marker is
            // accepted only before any other content of that node.
            HandlerAdapter adapter = model.PeekNode().GetFrame() as HandlerAdapter;

            if (adapter == null || adapter.FirstChild() != null)
            {
                return false;
            }

            return true;
        }
    }

    public override SlotKey BuildStyle(IDocumentModel2 model)
    {
        // No character is checked again here: the indent and the three marker characters are read
        // blindly, and the frame is cast directly, so this must only run after CanHandle returned
        // true.
        using (TextCursor cursor = model.GetCursor().Mark())
        {
            TextBuffer source = cursor.GetSource();

            VisitableElement indent = model.GetRenderer().CreateIndent(source, ReaderExtensions.ReadWhile(cursor, new Func<char, bool>(CharClass.IsWhitespace)));

            ValueRenderer openMark = model.GetRenderer().CreateMarker(source, ReaderExtensions.ReadOne(cursor));

            ValueRenderer checkMark = model.GetRenderer().CreateMarker(source, ReaderExtensions.ReadOne(cursor));

            ValueRenderer closeMark = model.GetRenderer().CreateMarker(source, ReaderExtensions.ReadOne(cursor));

            HostObject host = model.PeekNode();

            HandlerAdapter adapter = (HandlerAdapter)host.GetFrame();

            // Properties are captured before the node is removed so they can be copied onto the
            // replacement node pushed below.
            IEnumerable<KeyValuePair<string, object>> properties = host.GetProperties();

            model.RemoveNode(host);

            DisplayLabelItem label = model.GetRenderer().CreateLabel(openMark, checkMark, closeMark);

            // An empty indent run adds nothing to the label.
            if (!indent.GetFullSpan().IsEmpty())
            {
                label.LeadingItems().Add(indent);
            }

            // The new item reuses the adapter's handler, and the adapter's leading items and
            // commands are copied onto it in their original order.
            Await item = model.GetRenderer().CreateItem(adapter.GetHandler(), label);

            foreach (VisitableElement element in adapter.LeadingItems())
            {
                item.LeadingItems().Add(element);
            }

            foreach (ValueRenderer command in adapter.Commands())
            {
                item.Commands().Add(command);
            }

            host = model.PushNode(item);

            foreach (KeyValuePair<string, object> property in properties)
            {
                host.SetProperty<object>(property.Key, property.Value);
            }

            // First throws InvalidOperationException if the model has no TypeCheckHandler; the
            // rest of the styling is done by that handler on the freshly pushed item.
            return model.GetHandlers().First(handler => handler is TypeCheckHandler).BuildStyle(model);
        }
    }

    public override SlotKey GetDefaultStyle(HostObject host, IDocumentModel2 model)
    {
        // Nodes whose frame is a TargetWrapper are handled by the TypeCheckHandler, and all others
        // fall back to the base behaviour; the four overrides below follow the same split.
        if (host.GetFrame() is TargetWrapper)
        {
            return model.GetHandlers().First(handler => handler is TypeCheckHandler).GetDefaultStyle(host, model);
        }

        return base.GetDefaultStyle(host, model);
    }

    public override bool HasFlag(HostObject host, IDelimiterRule rule, IDocumentModel2 model)
    {
        if (host.GetFrame() is TargetWrapper)
        {
            return model.GetHandlers().First(handler => handler is TypeCheckHandler).HasFlag(host, rule, model);
        }

        return base.HasFlag(host, rule, model);
    }

    public override void ApplyToTarget(HostObject host, TreeNode18 target, IDocumentModel2 model)
    {
        if (host.GetFrame() is TargetWrapper)
        {
            model.GetHandlers().First(handler => handler is TypeCheckHandler).ApplyToTarget(host, target, model);

            return;
        }

        base.ApplyToTarget(host, target, model);
    }

    public override void RefreshPage(HostObject host, IDocumentModel2 model)
    {
        if (host.GetFrame() is TargetWrapper)
        {
            model.GetHandlers().First(handler => handler is TypeCheckHandler).RefreshPage(host, model);

            return;
        }

        base.RefreshPage(host, model);
    }

    public override void AddGroups(HostObject host, IDocumentModel2 model)
    {
        if (host.GetFrame() is TargetWrapper)
        {
            model.GetHandlers().First(handler => handler is TypeCheckHandler).AddGroups(host, model);

            return;
        }

        base.AddGroups(host, model);
    }
}

internal static class SpanExtensions
{
    /// <summary>
    /// Grows the length by one and keeps the start; for example, start 5 and length 3 become start
    /// 5 and length 4.
    /// </summary>
    public static IndexRange Extend(this IndexRange range)
    {
        return Extend(range, 1);
    }

    public static IndexRange Extend(this IndexRange range, int count)
    {
        return new IndexRange(range.GetStart(), range.GetLength() + count);
    }

    /// <summary>
    /// Recurses until the buffer is neither sliced nor chained. A slice starting at 10 turns offset
    /// 4 into 14 in its inner buffer. In a chained reader whose segment starts at 20, offset 25
    /// becomes 5 in that segment's reader. Any other buffer returns the offset as it is.
    /// </summary>
    public static int ComputeOffset(this TextBuffer buffer, int offset)
    {
        SlicedTextBuffer slice = buffer as SlicedTextBuffer;

        if (slice != null)
        {
            int innerOffset = slice.GetFullSpan().GetStart() + offset;

            return ComputeOffset(slice.GetInner(), innerOffset);
        }

        ChainedTextReader chained = buffer as ChainedTextReader;

        if (chained != null)
        {
            ChainedTextReader.Segment segment = chained.GetSegment(offset);

            int segmentOffset = offset - segment.GetStartOffset();

            return ComputeOffset(segment.GetReader(), segmentOffset);
        }

        return offset;
    }
}
