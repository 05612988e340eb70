/*
 * Lays out superscripts and subscripts marked by '^' and '_'. The public seven-argument
 * LayoutScript reads the script group and calls LayoutScriptParts to measure any base text and
 * place the script beside it. It then records the result as a LayoutGroup, merging it with the
 * previous group when the text is itself a script. The scriptX field carries a start x from one
 * call to the next, which a chained script reuses instead of the current x. The engine reports
 * itself unsupported and declines every string through CanHandle.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class ScriptLayoutEngine : LayoutEngineBase
{
    /// <summary>
    /// Reset to metrics.X only when a script is not chained, and set after each call to metrics.X
    /// minus the width of the laid-out items.
    /// </summary>
    private float scriptX;

    public override bool IsSupported
    {
        get
        {
            return false;
        }
    }

    public override bool CanHandle(string text)
    {
        return false;
    }

    public IList LayoutScript(IList items, StringBuilder script, IList groups, string text, TextStyle style, Layout.LayoutMetrics metrics, int position)
    {
        char marker = script[script.Length - 1];
        bool isScript = script[0] == '_' || script[0] == '^';
        string rest = text.Substring(position + 1);
        float left = metrics.Left;
        int consumed = TextParser.ReadGroup(rest, script, true);
        IList pending = new ArrayList();
        IList baseItems = null;

        if (!isScript)
        {
            // Non-script path: base text measured by LayoutScriptParts lands in pending, and
            // metrics.X moves to the greatest x among the items.
            items = this.LayoutScriptParts(script.ToString(), new TextStyle(style), metrics, pending);
            metrics.X = MeasureHelper.GetPosition(items, MeasureHelper.MeasureMode.MaxX);
        }
        else
        {
            // Only a fresh script resets scriptX; a chained one keeps the stored start x.
            if (!ScriptLayoutEngine.IsChainedScript(text, position - 1))
            {
                this.scriptX = metrics.X;
            }
            if (items.Count != 0)
            {
                ScriptLayoutEngine.GetBaseAnchor(items, marker);
            }
            baseItems = items;
            // pending is copied here, so in this branch it stays empty and only the copy receives
            // base text. The earlier items count as preceding content.
            IList combined = new ArrayList(pending);
            MeasureHelper.AddRange(combined, baseItems);
            items = this.LayoutScriptParts(script.ToString(), new TextStyle(style), new Layout.LayoutMetrics(this.scriptX, metrics.Left), combined);
            // The right edge grows to cover the script but never shrinks: with metrics.X 40,
            // scriptX 30 and script width 6, X stays 40.
            metrics.X = Math.Max(metrics.X, this.scriptX + MeasureHelper.GetWidth(items));
        }

        IList group = new ArrayList(pending);
        MeasureHelper.AddRange(group, items);

        if (isScript)
        {
            // The previous group is removed, and its children, or the item itself if it is not a
            // LayoutGroup, join the new group, so base and scripts end up together. groups must be
            // non-empty here.
            int lastIndex = groups.Count - 1;
            LayoutItem lastItem = (LayoutItem)groups[lastIndex];
            groups.RemoveAt(lastIndex);
            if (lastItem.GetType() == typeof(Layout.LayoutGroup))
            {
                Layout.LayoutGroup lastGroup = (Layout.LayoutGroup)lastItem;
                int index = 0;
                while (index < lastGroup.GetCount())
                {
                    LayoutItem child = lastGroup[index];
                    group.Add(child);
                    index++;
                }
            }
            else
            {
                group.Add(lastItem);
            }
            groups.Add(new Layout.LayoutGroup(group, false));
        }
        else
        {
            groups.Add(new Layout.LayoutGroup(group, false));
        }

        // Next start x is the current right edge minus the width of these items; X 40 and width 6
        // give 34.
        this.scriptX = metrics.X - MeasureHelper.GetWidth(items);
        metrics.Left = left;

        // Base text items and, for scripts, the earlier items are appended after the script items
        // in the returned list.
        if (pending.Count != 0)
        {
            MeasureHelper.AddRange(items, pending);
        }
        if (baseItems != null)
        {
            MeasureHelper.AddRange(items, baseItems);
        }

        position += consumed;
        this.ParsePosition = position;
        return items;
    }

    public override IList LayoutScript(string text, TextStyle style, Layout.LayoutMetrics metrics, int position)
    {
        return null;
    }

    internal static float ClampOffset(float size, float baseSize)
    {
        // Script size is three below the current size but never under the scaled base size. Size
        // 12 with a minimum of 8 gives 9; size 10 with a minimum of 8 gives 8.
        size -= 3f;
        float minimum = MathUtil.Scale(baseSize);
        if (size <= minimum)
        {
            return minimum;
        }
        return size;
    }

    /// <summary>
    /// Scans backward from index, skipping spaces and counting '}' as +1 and '{' as -1, until depth
    /// is zero. That is the first non-space, non-brace character, or the brace that opens a closed
    /// group. The script is chained when the last non-space character before that point is '_' or
    /// '^'. For "x^{a}_b" with index at '}', the scan stops at '{' and finds '^', so the result is
    /// true. It is false when that point is at 0 or 1, and stays true if depth never returns to
    /// zero.
    /// </summary>
    private static bool IsChainedScript(string text, int index)
    {
        bool result = true;
        int depth = 0;

        for (int i = index; i >= 0; i--)
        {
            char current = text[i];
            switch (current)
            {
                case ' ':
                    continue;
                case '{':
                    depth--;
                    break;
                case '}':
                    depth++;
                    break;
            }
            if (depth == 0)
            {
                string before = text.Substring(0, i).Trim();
                char previous = '?';
                if (before.Length > 0)
                {
                    previous = ((i <= 1) ? '?' : before[before.Length - 1]);
                }
                if (i == 0)
                {
                    result = false;
                }
                else if (previous != '_' && previous != '^')
                {
                    result = false;
                }
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// For '_' the anchor is the StartX of the whole list. For '^' it is the greatest StartX among
    /// non-spacer items, seeded from items[0], so items must be non-empty, which the caller checks.
    /// Any other marker throws ArgumentException.
    /// </summary>
    private static float GetBaseAnchor(IList items, char marker)
    {
        float result;

        if (marker != '^')
        {
            if (marker != '_')
            {
                throw new ArgumentException(StringTable.GetString(-320753488) + marker + StringTable.GetString(-320745255));
            }
            result = MeasureHelper.GetPosition(items, MeasureHelper.MeasureMode.StartX);
        }
        else
        {
            float maximum = MeasureHelper.GetPosition((LayoutItem)items[0], MeasureHelper.MeasureMode.StartX);
            foreach (LayoutItem item in items)
            {
                if (!(item is SpacerItem))
                {
                    float start = MeasureHelper.GetPosition(item, MeasureHelper.MeasureMode.StartX);
                    if (start > maximum)
                    {
                        maximum = start;
                    }
                }
            }
            result = maximum;
        }
        return result;
    }

    /// <summary>
    /// Collects base characters up to the first '^' or '_' and measures them at x into preceding,
    /// or creates an anchor at x if there are none. It then measures the following group at the
    /// reduced script size and returns it offset against the base. Only the first marker is
    /// handled, and with no marker the result is null.
    /// </summary>
    private IList LayoutScriptParts(string script, TextStyle style, Layout.LayoutMetrics metrics, IList preceding)
    {
        StringBuilder stringBuilder = new StringBuilder();
        IList result = null;
        LayoutAnchor anchor = null;
        float x = metrics.X;

        for (int index = 0; index < script.Length; index++)
        {
            char current = script[index];
            if (current == '^' || current == '_')
            {
                if (stringBuilder.Length != 0)
                {
                    var baseMetrics = new Layout.LayoutMetrics(x, metrics.Left);
                    var list = this.Measurer.Measure(stringBuilder.ToString(), style, baseMetrics, true);
                    if (current == '^')
                    {
                        // After a letter, a superscript starts further on by 3/30 of the font
                        // size, for example 1.2 for size 12.
                        if (char.IsLetter(stringBuilder.ToString()[stringBuilder.ToString().Length - 1]))
                        {
                            baseMetrics.X += 3f * style.GetFontSize() / 30f;
                        }
                    }
                    x = baseMetrics.X;
                    stringBuilder.Remove(0, stringBuilder.Length);
                    MeasureHelper.AddRange(preceding, list);
                }
                else
                {
                    anchor = MeasureHelper.CreateAnchor(x, metrics.Left, style);
                }
                switch (current)
                {
                    case '^':
                        {
                            // The style is changed in place; both callers pass a fresh copy of
                            // their TextStyle.
                            float size = ScriptLayoutEngine.ClampOffset(style.GetFontSize(), this.Measurer.GetBaseSize());
                            style.SetFontSize(size);
                            style.MarkAsScript();
                            var content = new StringBuilder();
                            TextParser.ReadGroup(script.Substring(index + 1), content, false);
                            result = this.Measurer.Measure(content.ToString(), style, new Layout.LayoutMetrics(x, metrics.Left), false);
                            float baseEnd;
                            if (preceding.Count > 0)
                            {
                                baseEnd = MeasureHelper.GetPosition(preceding, MeasureHelper.MeasureMode.EndX);
                            }
                            else if (anchor == null)
                            {
                                baseEnd = metrics.Left;
                            }
                            else
                            {
                                baseEnd = MeasureHelper.GetPosition(anchor, MeasureHelper.MeasureMode.EndX);
                            }
                            float shift = MeasureHelper.GetPosition(result, MeasureHelper.MeasureMode.StartX) - baseEnd;
                            // For size 9, min(4, 1.5*2) is 3, so the gap is 4.5 - 1.5 = 3. The
                            // offset passed is then baseEnd + gap minus the script's measured
                            // start.
                            float gap = size / 2f - (float)(Math.Min(4.0, 1.5 * Math.Abs(size - 7f)) / 2.0);
                            shift -= gap;
                            MeasureHelper.Offset(result, -shift);
                            return result;
                        }
                    case '_':
                        {
                            float size = ScriptLayoutEngine.ClampOffset(style.GetFontSize(), this.Measurer.GetBaseSize());
                            style.SetFontSize(size);
                            style.MarkAsScript();
                            var content = new StringBuilder();
                            TextParser.ReadGroup(script.Substring(index + 1), content, false);
                            result = this.Measurer.Measure(content.ToString(), style, new Layout.LayoutMetrics(x, metrics.Left), false);
                            float scriptEnd = MeasureHelper.GetPosition(result, MeasureHelper.MeasureMode.EndX);
                            float baseStart;
                            if (preceding.Count > 0)
                            {
                                baseStart = MeasureHelper.GetPosition(preceding, MeasureHelper.MeasureMode.StartX);
                            }
                            else if (anchor == null)
                            {
                                baseStart = metrics.Left;
                            }
                            else
                            {
                                baseStart = MeasureHelper.GetPosition(anchor, MeasureHelper.MeasureMode.StartX);
                            }
                            // For size 9, min(5, 4) gives 0.5 + 2 = 2.5, so the shift is baseStart
                            // - scriptEnd - 4.5 + 2.5, which is baseStart minus scriptEnd minus 2.
                            float shift = baseStart - scriptEnd - size / 2f + (0.5f + Math.Min(5f, size - 5f) / 2f);
                            MeasureHelper.Offset(result, shift);
                            return result;
                        }
                    default:
                        throw new ArgumentException(StringTable.GetString(-320753579) + current);
                }
            }
            else
            {
                stringBuilder.Append(current);
            }
        }
        return result;
    }
}
