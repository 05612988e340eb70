/*
 * Lays out a base text followed by a subscript or superscript, or a script stacked on a previous
 * one, and merges the result into a list of layout nodes. LayoutScript reads the script argument
 * from the source string and checks whether the text starts with '_' or '^'. That case shares its
 * left edge with the previous script. It then calls LayoutScriptText to place the base and the
 * smaller script. The field scriptStartX carries the last script's left edge between calls, and
 * NextIndex reports where parsing resumes.
 */
using System;
using System.Text;
using System.Collections;

internal sealed partial class SubSuperscriptLayout : TextLayoutBase
{
    public sealed override bool IsBidirectional()
    {
        return false;
    }

    public override bool CanHandleText(string text)
    {
        return false;
    }

    /// <summary>
    /// text must be non-empty, because its first and last characters are read. In the stacked case
    /// siblings must hold at least one node, because its last node is replaced. lastChar is
    /// captured before ReadArgument receives the builder.
    /// </summary>
    public IList LayoutScript(
        IList prevSibling,
        StringBuilder text,
        IList siblings,
        string latex,
        LayoutContext fontQuery,
        FormatNodes.LayoutRect initialPosition,
        int index)
    {
        unchecked
        {
            var lastChar = text[text.Length - 1];
            var topBottom = text[0] == '_' || text[0] == '^';
            var remainder = latex.Substring(index + 1);
            var savedY = initialPosition.Y;
            var consumed = FormatParser.ReadArgument(remainder, text, true);
            IList pending = new ArrayList();
            IList previous = null;
            if(topBottom)
            {
                // A script that does not directly follow a '_' or '^' group starts a new stack at
                // the current X. Otherwise the previous script's left edge is kept, so a
                // superscript after a subscript lines up with it.
                if(!IsInsideScriptGroup(latex, index - 1))
                {
                    scriptStartX = initialPosition.X;
                }
                if(prevSibling.Count != 0)
                {
                    // Throws ArgumentException when lastChar is neither '_' nor '^'.
                    GetScriptBaseline(prevSibling, lastChar);
                }
                previous = prevSibling;
                // combined is a copy, so any base segments that LayoutScriptText adds go there and
                // not into pending.
                var combined = new ArrayList(pending);
                LayoutHelper.AppendAll(combined, previous);
                prevSibling = LayoutScriptText(text.ToString(), new LayoutContext(fontQuery), new FormatNodes.LayoutRect(scriptStartX, initialPosition.Y), combined);
                // The pen moves to the right end of the wider stacked script. With scriptStartX at
                // 10 and X at 18, a 5-wide script leaves X at 18, and a 12-wide one moves it to
                // 22.
                initialPosition.X = System.Math.Max(initialPosition.X, scriptStartX + LayoutHelper.GetWidth(prevSibling));
            }
            else
            {
                // pending itself is passed here, so base text laid out before the operator lands
                // in pending and joins the group below.
                prevSibling = LayoutScriptText(text.ToString(), new LayoutContext(fontQuery), initialPosition, pending);
                initialPosition.X = LayoutHelper.GetEdge(prevSibling, LayoutHelper.Edge.Right);
            }
            var groupItems = new ArrayList(pending);
            LayoutHelper.AppendAll(groupItems, prevSibling);
            if(topBottom)
            {
                var lastIndex = siblings.Count - 1;
                var lastNode = (LayoutNode)siblings[lastIndex];
                siblings.RemoveAt(lastIndex);
                // Only an exact LayoutGroup is flattened; a subclass or any other node is added
                // whole. Replacing the last sibling keeps the stacked scripts and their base in
                // one group.
                if(lastNode.GetType() == typeof(FormatNodes.LayoutGroup))
                {
                    var group = (FormatNodes.LayoutGroup)lastNode;
                    for(var i = 0; i < group.GetCount(); i++)
                    {
                        var child = group[i];
                        groupItems.Add(child);
                    }
                }
                else
                {
                    groupItems.Add(lastNode);
                }
                siblings.Add(new FormatNodes.LayoutGroup(groupItems, false));
            }
            else
            {
                siblings.Add(new FormatNodes.LayoutGroup(groupItems, false));
            }
            // The next stacked script starts at this script's left edge.
            scriptStartX = initialPosition.X - LayoutHelper.GetWidth(prevSibling);
            initialPosition.Y = savedY;
            // The returned list also carries the base segments and the previous script, so the
            // caller gets every node produced by this call.
            if(pending.Count != 0)
            {
                LayoutHelper.AppendAll(prevSibling, pending);
            }
            if(previous != null)
            {
                LayoutHelper.AppendAll(prevSibling, previous);
            }
            index += consumed;
            NextIndex = index;
            return prevSibling;
        }
    }

    public override IList LayoutScript(string latex, LayoutContext fontQuery, FormatNodes.LayoutRect initialPosition, int index)
    {
        return null;
    }

    /// <summary>
    /// Returns the size minus 3, but never less than FontMetrics.GetMinimumSize(minimum). With a
    /// floor of 6, size 12 gives 9 and size 8 gives 6.
    /// </summary>
    internal static float ComputeScriptOffset(float size, float minimum)
    {
        var val = size - 3f;
        var num = FontMetrics.GetMinimumSize(minimum);
        if(val <= num)
        {
            return num;
        }
        return val;
    }

    /// <summary>
    /// Walks backward from index, skipping spaces. '}' raises the depth and '{' lowers it, until
    /// the first non-space character at depth zero. The result is true when the trimmed text before
    /// that character ends in '_' or '^'. For "a_{b}^c" with index at '}', the scan stops at '{'
    /// and finds "a_", so it returns true. Stopping at position 0 or 1 gives false. A scan that
    /// never returns to depth zero, including one with an index below zero, returns true.
    /// </summary>
    private static bool IsInsideScriptGroup(string latex, int index)
    {
        var depth = 0;
        var result = true;
        for(var i = index; i >= 0; i--)
        {
            var current = latex[i];
            switch(current)
            {
                case ' ':
                {
                    continue;
                }
            }
            switch(current)
            {
                case '{':
                {
                    depth--;
                    break;
                }
                case '}':
                {
                    depth++;
                    break;
                }
            }
            if(depth == 0)
            {
                var before = latex.Substring(0, i).Trim();
                var previous = '?';
                unchecked
                {
                    if(before.Length > 0)
                    {
                        previous = i > 1 ? before[before.Length - 1] : '?';
                    }
                }
                if(i == 0)
                {
                    result = false;
                    break;
                }
                if(previous == '_' || previous == '^')
                {
                    break;
                }
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// For '_' the result is the lower edge without descent of the whole list. For '^' it is the
    /// largest such edge among the nodes, skipping LayoutSpacer nodes; the first node seeds the
    /// maximum even if it is a spacer. Any other character throws ArgumentException.
    /// </summary>
    private static float GetScriptBaseline(IList siblings, char ch)
    {
        float baseline;
        var current = ch;
        switch(current)
        {
            case '_':
            {
                baseline = LayoutHelper.GetEdge(siblings, LayoutHelper.Edge.DownWithOutDescent);
                break;
            }
            case '^':
            {
                var lowest = LayoutHelper.GetEdge((LayoutNode)siblings[0], LayoutHelper.Edge.DownWithOutDescent);
                var enumerator = siblings.GetEnumerator();
                try
                {
                    while(enumerator.MoveNext())
                    {
                        var obj = enumerator.Current;
                        var node = (LayoutNode)obj;
                        if(!(obj != null) || !(obj is LayoutSpacer))
                        {
                            var edge = LayoutHelper.GetEdge(node, LayoutHelper.Edge.DownWithOutDescent);
                            unchecked
                            {
                                if(edge > lowest)
                                {
                                    lowest = edge;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if(enumerator is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
                baseline = lowest;
                break;
            }
            default:
            {
                throw new ArgumentException(StringTable.GetString(-75081148) + ch + StringTable.GetString(-74991073));
            }
        }
        return baseline;
    }

    /// <summary>
    /// Collects plain characters up to the first '^' or '_', lays that base out and appends it to
    /// siblings. It then lays out only the operator's argument at a reduced size and returns it.
    /// Text after the argument is not processed, and text with no operator returns null.
    /// </summary>
    private IList LayoutScriptText(string text, LayoutContext fontQuery, FormatNodes.LayoutRect initialPosition, IList siblings)
    {
        var buffer = new StringBuilder();
        IList result = null;
        float scriptSize;
        var length = text.Length;
        LayoutBox emptyBox = null;
        var x = initialPosition.X;
        for(var i = 0; i < length; i++)
        {
            var c = text[i];
            if(c == '^' || c == '_')
            {
                if(buffer.Length != 0)
                {
                    var position = new FormatNodes.LayoutRect(x, initialPosition.Y);
                    var segment = TextSegmentLayout.LayoutText(buffer.ToString(), fontQuery, position, true);
                    if(c == '^')
                    {
                        if(char.IsLetter(buffer.ToString()[buffer.ToString().Length - 1]))
                        {
                            // A superscript after a letter is nudged right by a tenth of the font
                            // size, which is 2 units at size 20.
                            position.X += 3f * fontQuery.GetFontSize() / 30f;
                        }
                    }
                    x = position.X;
                    buffer.Remove(0, buffer.Length);
                    LayoutHelper.AppendAll(siblings, segment);
                }
                else
                {
                    // With no base text, an empty box at the pen position supplies the base edges
                    // used below.
                    emptyBox = LayoutHelper.CreateEmptyBox(x, initialPosition.Y, fontQuery);
                }
                var current = c;
                switch(current)
                {
                    case '^':
                    {
                        scriptSize = ComputeScriptOffset(fontQuery.GetFontSize(), TextSegmentLayout.GetMinimumFontSize());
                        // The reduced size is written into fontQuery, so the passed context keeps
                        // the script size after this call.
                        fontQuery.SetFontSize(scriptSize);
                        fontQuery.ApplyChanges();
                        var argument = new StringBuilder();
                        FormatParser.ReadArgument(text.Substring(i + 1), argument, false);
                        result = TextSegmentLayout.LayoutText(argument.ToString(), fontQuery, new FormatNodes.LayoutRect(x, initialPosition.Y), false);
                        var baseline = siblings.Count > 0 ? LayoutHelper.GetEdge(siblings, LayoutHelper.Edge.UpLogical) : emptyBox == null ? initialPosition.Y : LayoutHelper.GetEdge(emptyBox, LayoutHelper.Edge.UpLogical);
                        var shift = LayoutHelper.GetEdge(result, LayoutHelper.Edge.DownWithOutDescent) - baseline;
                        // The script's lower edge ends at baseline plus adjustment. At script size
                        // 9, adjustment is 4.5 − min(4, 3)/2 = 3.
                        var adjustment = scriptSize / 2f - (float)(System.Math.Min(4d, 1.5 * System.Math.Abs(scriptSize - 7f)) / 2d);
                        unchecked
                        {
                            shift -= adjustment;
                        }
                        LayoutHelper.MoveVertically(result, -shift);
                        return result;
                    }
                    case '_':
                    {
                        scriptSize = ComputeScriptOffset(fontQuery.GetFontSize(), TextSegmentLayout.GetMinimumFontSize());
                        fontQuery.SetFontSize(scriptSize);
                        fontQuery.ApplyChanges();
                        var argument = new StringBuilder();
                        FormatParser.ReadArgument(text.Substring(i + 1), argument, false);
                        result = TextSegmentLayout.LayoutText(argument.ToString(), fontQuery, new FormatNodes.LayoutRect(x, initialPosition.Y), false);
                        var top = LayoutHelper.GetEdge(result, LayoutHelper.Edge.UpLogical);
                        var bottom = siblings.Count > 0 ? LayoutHelper.GetEdge(siblings, LayoutHelper.Edge.DownWithOutDescent) : emptyBox == null ? initialPosition.Y : LayoutHelper.GetEdge(emptyBox, LayoutHelper.Edge.DownWithOutDescent);
                        // The script's top moves to bottom − scriptSize/2 + 0.5 + min(5,
                        // scriptSize − 5)/2, which at size 9 is bottom − 2.
                        var offset = bottom - top - scriptSize / 2f + (0.5f + System.Math.Min(5f, scriptSize - 5f) / 2f);
                        LayoutHelper.MoveVertically(result, offset);
                        return result;
                    }
                    default:
                    {
                        throw new ArgumentException(StringTable.GetString(-75081117) + c);
                    }
                }
            }
            buffer.Append(c);
        }
        return result;
    }
}
