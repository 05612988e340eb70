using System;
using System.Collections.Generic;
using System.Text;

internal sealed class FormulaLayoutBuilder : LayoutNodeBase
{
    public override bool CanBreakLine() => false;

    public override bool __n30a37badeda7a7d291956ad5(string str2) => false;

    public List<LayoutItem> LayoutScript(List<LayoutItem> items, StringBuilder script, List<LayoutItem> groups, string text,
        LayoutStyle style, LayoutModel.LayoutPoint position, int index)
    {
        List<LayoutItem> inner;
        List<LayoutItem> overItems;
        float startX = position.dkwz;

        // The last character of the script decides the path: '_' or '^' is accepted downstream,
        // and any other value throws when the base bottom is measured.
        char type = script[script.Length - 1];
        // A leading '_' or '^' means the script has no base text of its own and attaches to the
        // items already laid out. Otherwise the base is laid out from the script text itself.
        bool upper = script[0] == '_' || script[0] == '^';
        string remaining = text.Substring(index + 1);

        // The returned count is added to index at the end, so the caller resumes after everything
        // this call consumed from the remaining text.
        var consumed = gtp.btup(remaining, script, true);

        inner = new List<LayoutItem>();
        overItems = null;

        if (upper)
        {
            // Text is scanned backward from just before the script marker. A chained script such
            // as x_a^b keeps the earlier bgdq, and only a fresh script resets it to the current
            // vertical position.
            if (!IsChainedScript(text, index - 1))
            {
                bgdq = position.dkwy;
            }

            if (items.Count > 0)
            {
                // The return value is discarded. The call still throws ArgumentException when type
                // is not '_' or '^', so an unknown script marker fails here before any layout
                // happens.
                GetBaseBottom(items, type);
            }
            else _ = position.dkwz;

            overItems = items;

            var toRender = new List<LayoutItem>(inner);
            // The items already laid out are appended so the script is positioned against the
            // base, not against an empty list.
            cvx.aydm(toRender, overItems);
            items = LayoutScriptParts(script.ToString(), new(style), new(bgdq, position.dkwz), toRender);
            // The vertical position only grows, so a short script never moves the cursor back over
            // a taller base. Example: with bgdq 10, script extent 6 and dkwy 14, the result is
            // max(14, 16) = 16.
            position.dkwy = Math.Max(position.dkwy,
                bgdq + cvx.aydw(items));
        }
        else
        {
            items = LayoutScriptParts(script.ToString(), new(style), position, inner);
            // Without a shared base, the new cursor is the right edge of the laid-out script.
            position.dkwy = cvx.aydx(items, cvx.cvz.Right);
        }

        var toRenderStore = new List<LayoutItem>(inner);
        cvx.aydm(toRenderStore, items);

        if (upper)
        {
            // The previous group is replaced by one that also holds the script. This reads
            // groups[Count - 1] and would throw on an empty groups list, so an upper script needs
            // an earlier group.
            var lastIndex = groups.Count - 1;
            var last = groups[lastIndex];
            groups.RemoveAt(lastIndex);
            // Only an exact LayoutGroup is flattened into its members; any other item type,
            // subclasses included, is added as a single element.
            if (last.GetType() == typeof(LayoutModel.LayoutGroup))
            {
                var grouped = (LayoutModel.LayoutGroup)last;
                for (int i1 = 0; i1 < grouped.cwso(); i1++)
                {
                    var o = grouped[i1];
                    toRenderStore.Add(o);
                }
            }
            else toRenderStore.Add(last);

            groups.Add(new LayoutModel.LayoutGroup(toRenderStore, false));
        }
        else groups.Add(new LayoutModel.LayoutGroup(toRenderStore, false));

        // bgdq becomes the top of this script, so a chained script that follows starts from the
        // same base line.
        bgdq = position.dkwy - cvx.aydw(items);
        // The horizontal coordinate is restored to its value on entry, so the script does not
        // shift the baseline for what follows.
        position.dkwz = startX;
        if (inner.Count > 0)
            cvx.aydm(items, inner);
        if (overItems != null)
            cvx.aydm(items, overItems);

        // dayg records the position after the consumed script text for the caller to continue
        // from.
        index += consumed;

        dayg = index;

        return items;
    }

    public override List<LayoutItem> LayoutScript(string text, LayoutStyle style, LayoutModel.LayoutPoint position, int index) => null;

    /// <summary>
    /// The script size is the parent size minus 3 but never below the limit derived from minimum.
    /// Example: size 12 gives 9 if that limit is 7, and size 9 gives 7 because 6 is under the
    /// limit.
    /// </summary>
    internal static float ClampScriptBaseline(float size, float minimum)
    {
        size -= 3;
        var margin = tu.agnm(minimum);
        return size > margin ? size : margin;
    }

    /// <summary>
    /// Walks left from start and skips spaces and whole {...} groups. The result is true when the
    /// first token reached at brace depth zero is preceded by '_' or '^', and false at position 0.
    /// It is also true when start is negative or nothing reaches depth zero.
    /// </summary>
    private static bool IsChainedScript(string text, int start)
    {
        var result = true;
        var level = 0;
        for (var pos = start; pos >= 0; pos--)
        {
            var c = text[pos];
            if (c == ' ')
            {
                continue;
            }

            if (c == '{')
            {
                level--;
            }

            if (c == '}')
            {
                level++;
            }

            if (level == 0)
            {
                var left = text.Substring(0, pos).Trim();
                var lc = '?';
                if (left.Length > 0)
                {
                    // At positions 0 and 1 there can be no marker before the token, so '?' stands
                    // for "no marker".
                    lc = pos > 1 ? left[left.Length - 1] : '?';
                }

                if (pos == 0)
                {
                    result = false;
                    break;
                }

                switch (lc)
                {
                    case '_':
                        return result;
                    case '^':
                        return result;
                }

                result = false;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// The return value is the lowest point of the base, without descent. For '^', fod items are
    /// skipped so they do not pull the superscript anchor down. items[0] seeds the value even when
    /// it is a fod.
    /// </summary>
    private static float GetBaseBottom(List<LayoutItem> items, char type)
    {
        switch (type)
        {
            case '_':
                return cvx.aydx(items, cvx.cvz.DownWithOutDescent);
            case '^':
            {
                float f1 = cvx.aydx(items[0], cvx.cvz.DownWithOutDescent);
                float f;
                foreach (var itm in items)
                    if (!(itm is fod))
                    {
                        f = cvx.aydx(itm, cvx.cvz.DownWithOutDescent);
                        if (f > f1)
                            f1 = f;
                    }

                return f1;
            }
            default:
                throw new ArgumentException("Unknown type " + type + StringTable.foup(620500625));
        }
    }

    /// <summary>
    /// Text before the first '^' or '_' is laid out as the base at full size. The first marker then
    /// lays out the rest at reduced size and returns immediately, so later markers in the same
    /// string are handled by gtp.btup, not by this loop. With no marker, result stays null.
    /// </summary>
    private List<LayoutItem> LayoutScriptParts(string script, LayoutStyle style, LayoutModel.LayoutPoint position, List<LayoutItem> items)
    {
        var pending = new StringBuilder();
        List<LayoutItem> result = null;
        int i;
        char c;
        var xFirst = position.dkwy;
        tln marker = null;
        for (i = 0; i < script.Length; i++)
        {
            c = script[i];
            if (c is '^' or '_')
            {
                if (pending.Length != 0)
                {
                    var temp = new LayoutModel.LayoutPoint(xFirst, position.dkwz);
                    var parts = dayf.dkvt(pending.ToString(), style, temp, true);
                    if (c == '^')
                        if (char.IsLetter(pending.ToString()[pending.ToString().Length - 1]))
                            temp.dkwy += 3 * style.__nbcfa096894dacc71aca42b96() / 30;
                    xFirst = temp.dkwy;
                    pending.Remove(0, pending.Length);
                    cvx.aydm(items, parts);
                }
                else
                    marker = cvx.ayfs(xFirst, position.dkwz, style);

                switch (c)
                {
                    case '^':
                    {
                        var fontHeight = ClampScriptBaseline(style.__nbcfa096894dacc71aca42b96(), dayf.dkvq());
                        // The passed style is changed in place, so callers pass a copy, as
                        // LayoutScript does with new(style).
                        style.__n271459ce80d1235d6fdf38d0(fontHeight);
                        style.__nf6197ccc9f86f43055c17a76();
                        var scriptText = new StringBuilder();
                        gtp.btup(script.Substring(i + 1), scriptText, false);
                        result = dayf.dkvt(scriptText.ToString(), style, new(xFirst, position.dkwz), false);
                        float lastY;
                        if (items.Count > 0)
                            lastY = cvx.aydx(items, cvx.cvz.UpLogical);
                        else
                            lastY = marker == null ? position.dkwz : cvx.aydx(marker, cvx.cvz.UpLogical);
                        var offset = cvx.aydx(result, cvx.cvz.DownWithOutDescent) - lastY;
                        // The correction is half the script size, less a term that grows with the
                        // distance from size 7 and is capped at 4. Example: size 9 gives 4.5 -
                        // min(4, 3)/2 = 3.0, and size 7 gives 3.5.
                        var magicNumber =
                            fontHeight / 2.0f -
                            (float)(Math.Min(4, 1.5 * Math.Abs(fontHeight - 7)) / 2);
                        offset -= magicNumber;
                        cvx.ayei(result, -offset);
                        return result;
                    }
                    case '_':
                    {
                        var fontHeight = ClampScriptBaseline(style.__nbcfa096894dacc71aca42b96(), dayf.dkvq());
                        style.__n271459ce80d1235d6fdf38d0(fontHeight);
                        style.__nf6197ccc9f86f43055c17a76();
                        var scriptText = new StringBuilder();
                        gtp.btup(script.Substring(i + 1), scriptText, false);
                        result = dayf.dkvt(scriptText.ToString(), style, new(xFirst, position.dkwz), false);
                        var up = cvx.aydx(result, cvx.cvz.UpLogical);

                        // The subscript top is placed at the base bottom, less half the script
                        // size, plus a term capped at 5 that grows with the size. Example: size 9
                        // gives 0.5 + 4/2 = 2.5 added back.
                        var lastY = (items.Count > 0
                                        ? cvx.aydx(items, cvx.cvz.DownWithOutDescent)
                                        : marker == null
                                            ? position.dkwz
                                            : cvx.aydx(marker, cvx.cvz.DownWithOutDescent)) -
                                    up -
                                    fontHeight / 2.0f +
                                    (0.5f + Math.Min(5, fontHeight - 5) / 2f);
                        cvx.ayei(result, lastY);
                        return result;
                    }
                    default:
                        throw new ArgumentException("Unknown char " + c);
                }
            }
            else
                pending.Append(c);
        }

        return result;
    }
}
