/*
 * Static helpers for item layout, string handling and a few conversions. Measuring starts at the
 * public height, width and MeasureExtent calls. These dispatch by Direction2 to per-type GetTop,
 * GetBottom, GetLeft and GetRight helpers, which recurse into NodeGroup3 children. The static
 * alignment field, set through SetDirection, is read by every vertical helper and decides whether
 * a larger or smaller Y counts as the top, so its value at call time changes every vertical
 * result. ShiftX and ShiftY read an item's current edge with those helpers and write a new one
 * through SetHorizontalPosition or SetVerticalPosition. Localized text sits in a dictionary keyed
 * by a combined hash of key and category, filled from an embedded XML resource.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class TextUtils
{
    public static char[] CharBuffer;
    public static byte[] ByteBuffer;
    /// <summary>
    /// Maps the string from CombineHashKey(key, category) to the localized text.
    /// LoadLocalizedStrings writes it and LookupLocalized reads it, so both must build keys the
    /// same way.
    /// </summary>
    private static readonly IDictionary<string, string> localizedStrings;
    /// <summary>
    /// Shared by every call in the process. When it is BottomUp, "top" means the largest Y and
    /// "bottom" the smallest; any other value reverses both. It applies to every caller until it is
    /// set again.
    /// </summary>
    private static Alignment4 alignment;

    /// <summary>
    /// Switches the Y convention for all later measuring and moving, including
    /// SetVerticalPosition's descent sign.
    /// </summary>
    public static void SetDirection(Alignment4 value)
    {
        alignment = value;
    }

    /// <summary>
    /// Builds a new array in list order, sized from source.Count at call time. An empty list gives
    /// a zero-length array.
    /// </summary>
    public static T[] CopyToArray<T>(IList<T> source)
    {
        T[] result = new T[source.Count];
        source.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// Adds items to the end of target in their own order; target must not be the same list as
    /// items, since it grows while items is enumerated.
    /// </summary>
    public static void AppendShifted<T>(IList<T> target, IList<T> items)
    {
        foreach (T item in items)
        {
            target.Add(item);
        }
    }

    /// <summary>
    /// Keeps the inserted block in its original order. For example, target [a, d], items [b, c] and
    /// index 1 give [a, b, c, d].
    /// </summary>
    public static void InsertShifted<T>(IList<T> target, IList<T> items, int index)
    {
        foreach (T item in items)
        {
            target.Insert(index, item);
            // Without this step each item would land at the same slot and the block would come out
            // reversed.
            index = index + 1;
        }
    }

    /// <summary>
    /// Clamps only the upper end: an index past the end returns the last value. The array must not
    /// be empty and the index must not be negative, or the access throws.
    /// </summary>
    public static float GetValueClamped(float[] values, int index)
    {
        if (index < values.Length)
        {
            return values[index];
        }
        return values[values.Length - 1];
    }

    /// <summary>
    /// Returns the position just after the count-th closing character, or -1 if there are fewer.
    /// For example, "f(a)(b)" with Parentheses and count 2 finds ')' at 3, then at 6, and returns
    /// 7. A count of 1 or less uses the first occurrence.
    /// </summary>
    public static int FindNthClosingBracket(string text, BracketPair brackets, int count)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-845011206));
        Guard3.ArgumentNotNull(brackets, StringTable5.Lookup(-844747364));
        char closing = brackets.GetClosingChar();
        int index = text.IndexOf(closing);
        for (int i = 0; i < count - 1; i++)
        {
            if (index == -1)
            {
                break;
            }
            // Starting one past the last hit keeps the same character from being found twice.
            index = text.IndexOf(closing, index + 1);
        }
        if (index != -1)
        {
            return index + 1;
        }
        return -1;
    }

    /// <summary>
    /// Treats size as a diameter and passes x and y straight through as the centre, so the outline
    /// spans size/2 on each side of (x, y).
    /// </summary>
    public static List<CommandResult> CreateEllipseInBounds(float x, float y, float size, Color2 color)
    {
        return CreateEllipseCurves(x, y, size / 2f, size / 2f, color);
    }

    /// <summary>
    /// Builds a closed outline from 256 three-point paths. Even indices are points on the unit
    /// circle at angle j·π/128. Odd indices are the companion point (1, tan(π/256)) turned by the same
    /// angle. Points are then scaled by the radii, turned by rotation and moved to the centre. Each
    /// path takes points i, i+1 and i+2, and the last index wraps through % 512, so path 255 ends
    /// on point 0 and the outline closes.
    /// </summary>
    public static List<CommandResult> CreateEllipseCurves(float centerX, float centerY, float radiusX, float radiusY, Color2 color)
    {
        double[] xs = new double[512];
        double[] ys = new double[512];
        // Rotation stays at zero, so the Rotate call in the scaling loop returns each point
        // unchanged.
        double rotation = 0d;
        xs[0] = 1d;
        ys[0] = 0d;
        xs[1] = 1d;
        // Lies on the tangent x = 1 at height tan(π/256), which is where the tangents at angles 0
        // and π/128 meet. Rotating it gives the meeting point for each later neighbouring pair of
        // even points.
        ys[1] = Math.Tan(Math.PI / 256d);
        // Starts at 1 because slots 0 and 1 were seeded above. Each step turns both seeds by
        // j·π/128, so 256 steps cover the full circle.
        for (int j = 1; j < 256; j++)
        {
            double angle = j * Math.PI / 128d;
            double[] rotated = Rotate(xs[0], ys[0], angle);
            xs[2 * j] = rotated[0];
            ys[2 * j] = rotated[1];
            rotated = Rotate(xs[1], ys[1], angle);
            xs[2 * j + 1] = rotated[0];
            ys[2 * j + 1] = rotated[1];
        }
        // Scaling comes before rotation and translation, so the radii apply along the unrotated
        // axes and only then is the shape tilted and moved.
        for (int h = 0; h < 512; h++)
        {
            xs[h] = xs[h] * radiusX;
            ys[h] = ys[h] * radiusY;
            double[] rotated = Rotate(xs[h], ys[h], rotation);
            xs[h] = rotated[0] + centerX;
            ys[h] = rotated[1] + centerY;
        }
        IGraphicsFactory factory = ShapeFactory4.GetInstance();
        List<CommandResult> curves = new List<CommandResult>();
        // Runs i = 0, 2, …, 510, which gives 256 paths. Each starts where the previous one ended,
        // so neighbouring paths share an end point.
        for (int i = 0; i < 511; i += 2)
        {
            CurveNode curve = factory.CreatePath((float)xs[i], (float)ys[i], (float)xs[i + 1], (float)ys[i + 1], (float)xs[(i + 2) % 512], (float)ys[(i + 2) % 512], color);
            curves.Add(curve);
        }
        return curves;
    }

    /// <summary>
    /// Trims first, so surrounding white space is ignored. A single "{" fails because it is both
    /// first and last; "{}" passes.
    /// </summary>
    public static bool IsBracedText(string text)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-845011206));
        text = text.Trim();
        if (text.Length == 0)
        {
            return false;
        }
        char first = text[0];
        char last = text[text.Length - 1];
        return first == '{' && last == '}';
    }

    /// <summary>
    /// Takes the absolute difference, so the result is non-negative under either alignment setting.
    /// includeDescent only affects the bottom edge.
    /// </summary>
    public static float GetLogicalLineHeight(IList<CommandResult> items, bool includeDescent)
    {
        float top = MeasureExtent(items, Direction2.UpLogical);
        return Math.Abs(top - MeasureExtent(items, Direction2.DownLogical, includeDescent));
    }

    /// <summary>
    /// Works like GetLogicalLineHeight but uses the geometric Up and Down edges instead of group
    /// sizes.
    /// </summary>
    public static float GetLineHeight(IList<CommandResult> items, bool includeDescent)
    {
        float top = MeasureExtent(items, Direction2.Up);
        return Math.Abs(top - MeasureExtent(items, Direction2.Down, includeDescent));
    }

    public static float GetLineHeight(CommandResult item, bool includeDescent)
    {
        float top = MeasureExtent(item, Direction2.Up);
        return Math.Abs(top - MeasureExtent(item, Direction2.Down, includeDescent));
    }

    /// <summary>
    /// Returns 0 for an empty list here. The other list measurements reach the private
    /// MeasureExtent, which throws on an empty list.
    /// </summary>
    public static float GetLogicalWidth(IList<CommandResult> items)
    {
        if (items.Count == 0)
        {
            return 0f;
        }
        float right = MeasureExtent(items, Direction2.RightLogical);
        return right - MeasureExtent(items, Direction2.LeftLogical);
    }

    public static float GetLogicalWidth(CommandResult item)
    {
        float right = MeasureExtent(item, Direction2.RightLogical);
        return right - MeasureExtent(item, Direction2.LeftLogical);
    }

    /// <summary>
    /// An empty list throws through MeasureExtent rather than returning 0.
    /// </summary>
    public static float GetWidth(IList<CommandResult> items)
    {
        float right = MeasureExtent(items, Direction2.Right);
        return right - MeasureExtent(items, Direction2.Left);
    }

    public static float GetWidth(CommandResult item)
    {
        float right = MeasureExtent(item, Direction2.Right);
        return right - MeasureExtent(item, Direction2.Left);
    }

    /// <summary>
    /// Public overloads always measure with descent included; callers that need it excluded pass
    /// the DownWithOutDescent directions instead.
    /// </summary>
    public static float MeasureExtent(IList<CommandResult> items, Direction2 direction)
    {
        return MeasureExtent(items, direction, true);
    }

    public static float MeasureExtent(CommandResult item, Direction2 direction)
    {
        return MeasureExtent(item, direction, true);
    }

    /// <summary>
    /// Looks only at items[0] and searches depth-first through nested NodeGroup3 children,
    /// returning the first match or null. The type check accepts subclasses. An empty list throws
    /// on the index.
    /// </summary>
    public static CommandResult FindFirstOfType(IList<CommandResult> items, Type type)
    {
        CommandResult first = items[0];
        if (type.IsInstanceOfType(first))
        {
            return first;
        }
        if (!(first is NodeGroup3))
        {
            return null;
        }
        CommandResult found = null;
        NodeGroup3 group = (NodeGroup3)first;
        for (int i = 0; i < group.GetCount(); i++)
        {
            // Each child is wrapped in a one-element list because the recursive call inspects only
            // index 0.
            List<CommandResult> single = new List<CommandResult>();
            single.Add(group[i]);
            if ((found = FindFirstOfType(single, type)) != null)
            {
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// Builds the same combined key that LoadLocalizedStrings uses. A missing entry returns a fixed
    /// fallback string instead of throwing.
    /// </summary>
    public static string LookupLocalized(string key, string category)
    {
        Guard3.ArgumentNotNull(key, StringTable5.Lookup(-844749392));
        Guard3.ArgumentNotNull(category, StringTable5.Lookup(-844748951));
        string hashKey = CombineHashKey(key, category);
        if (localizedStrings.ContainsKey(hashKey))
        {
            return localizedStrings[hashKey];
        }
        return StringTable5.Lookup(-843788329);
    }

    /// <summary>
    /// Uses an exact, case-sensitive string comparison; any other non-null value gives Regular.
    /// </summary>
    public static FontStyle ParseBold(string value)
    {
        Guard3.ArgumentNotNull(value, StringTable5.Lookup(-843775785));
        if (!StringTable5.Lookup(-844752831).Equals(value))
        {
            return FontStyle.Regular;
        }
        return FontStyle.Bold;
    }

    /// <summary>
    /// Uses an exact, case-sensitive match, as ParseBold does; every other value gives Regular.
    /// </summary>
    public static FontStyle ParseItalic(string value)
    {
        Guard3.ArgumentNotNull(value, StringTable5.Lookup(-844726038));
        if (!StringTable5.Lookup(-844752815).Equals(value))
        {
            return FontStyle.Regular;
        }
        return FontStyle.Italic;
    }

    public static bool EndsWithSpace(string text)
    {
        return EndsWithChar(text, ' ');
    }

    /// <summary>
    /// Accepts 1 through 3999 and builds the result greedily from the largest numeral down. For
    /// example, 1994 takes 1000, then 900, then 90, then 4, and appends the symbol for each.
    /// </summary>
    public static string ToRomanNumeral(int number)
    {
        if (number >= 4000 || number < 1)
        {
            throw new ArgumentException(StringTable5.Lookup(-843775782));
        }
        StringBuilder builder = new StringBuilder(10);
        // Needs GetAll in descending value order, with the subtractive pairs placed between their
        // neighbours. Otherwise a smaller numeral would be used where a larger one fits.
        foreach (RomanNumeral numeral in RomanNumeral.GetAll())
        {
            while (number >= numeral.GetValue())
            {
                number -= numeral.GetValue();
                builder.Append(numeral.GetSymbol());
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Checks eleven opening and closing pairs in turn and returns true on the first one that
    /// matches. Each pair uses StartsWith and EndsWith, so an opening and closing can overlap in a
    /// short text.
    /// </summary>
    public static bool IsEnclosedInDelimiters(string text)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-844711529));
        // Opening and closing come from the same key here. The length check and the excluded
        // ending narrow this pair further.
        if (text.StartsWith(StringTable5.Lookup(-844751169)) && text.EndsWith(StringTable5.Lookup(-844751169)) && text.Length > 1 && !text.EndsWith(StringTable5.Lookup(-844227491)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-844227477)) && text.EndsWith(StringTable5.Lookup(-844159920)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-843786980)) && text.EndsWith(StringTable5.Lookup(-843786967)))
        {
            return true;
        }
        // Like the first pair, this uses one key for both ends, plus an ending that must not be
        // present.
        if (text.StartsWith(StringTable5.Lookup(-844372729)) && text.EndsWith(StringTable5.Lookup(-844372729)) && !text.EndsWith(StringTable5.Lookup(-843775868)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-845000521)) && text.EndsWith(StringTable5.Lookup(-845000514)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-843787244)) && text.EndsWith(StringTable5.Lookup(-843787222)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-843787070)) && text.EndsWith(StringTable5.Lookup(-843787045)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-843787018)) && text.EndsWith(StringTable5.Lookup(-843787121)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-843787110)) && text.EndsWith(StringTable5.Lookup(-843787086)))
        {
            return true;
        }
        if (text.StartsWith(StringTable5.Lookup(-843786932)) && text.EndsWith(StringTable5.Lookup(-843786920)))
        {
            return true;
        }
        return text.StartsWith(StringTable5.Lookup(-843786890)) && text.EndsWith(StringTable5.Lookup(-843787008));
    }

    /// <summary>
    /// Accepts code points 1424 through 1535, which is U+0590 to U+05FF.
    /// </summary>
    public static bool IsHebrewChar(char value)
    {
        if (value < 1424)
        {
            return false;
        }
        return value < 1536;
    }

    /// <summary>
    /// Needs at least two characters: a backslash followed by a non-digit. "\\a" passes, while
    /// "\\1" and "\\" fail.
    /// </summary>
    public static bool IsBackslashEscape(string text)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-845011206));
        if (text.Length > 1)
        {
            if (text[0] == '\\')
            {
                return !char.IsDigit(text[1]);
            }
        }
        return false;
    }

    /// <summary>
    /// Moves each item in place by the same horizontal offset.
    /// </summary>
    public static void ShiftX(IList<CommandResult> items, float offset)
    {
        foreach (CommandResult item in items)
        {
            ShiftX(item, offset);
        }
    }

    /// <summary>
    /// Leaf items are moved by reading their left edge and writing left + offset. Groups hold no
    /// position of their own, so they recurse into their children.
    /// </summary>
    public static void ShiftX(CommandResult item, float offset)
    {
        if (!(item is NodeGroup3))
        {
            SetHorizontalPosition(item, MeasureExtent(item, Direction2.Left) + offset);
            return;
        }
        NodeGroup3 group = (NodeGroup3)item;
        for (int i = 0; i < group.GetCount(); i++)
        {
            ShiftX(group[i], offset);
        }
        // A GroupNode4 also moves its origin, so the GroupNode4 branch of GetLogicalLeft, which
        // returns origin X, shifts by the same amount as the children.
        if (item is GroupNode4)
        {
            GroupNode4 node = (GroupNode4)item;
            if (node.GetOrigin() != null)
            {
                node.GetOrigin().X += offset;
            }
        }
    }

    public static void ShiftY(IList<CommandResult> items, float offset)
    {
        foreach (CommandResult item in items)
        {
            ShiftY(item, offset);
        }
    }

    /// <summary>
    /// Unlike ShiftX, this does not adjust a GroupNode4 origin, so logical top and bottom values
    /// that come from origin Y stay where they were.
    /// </summary>
    public static void ShiftY(CommandResult item, float offset)
    {
        if (!(item is NodeGroup3))
        {
            // Reads the bottom with descent included, which matches the edge that
            // SetVerticalPosition targets for images, curves and font records.
            SetVerticalPosition(item, MeasureExtent(item, Direction2.Down) + offset);
            return;
        }
        NodeGroup3 group = (NodeGroup3)item;
        for (int i = 0; i < group.GetCount(); i++)
        {
            ShiftY(group[i], offset);
        }
    }

    /// <summary>
    /// Removes items whose runtime type equals type exactly; subclasses are kept. Inside CellRow2
    /// items it also removes matching cells, and drops a row once it has no cells left.
    /// </summary>
    public static void RemoveOfType(IList<CommandResult> items, Type type)
    {
        int index = 0;
        while (index < items.Count)
        {
            CommandResult item = items[index];
            // On removal the index stays put, so the item that shifted into this slot is checked
            // next.
            if (item.GetType() == type)
            {
                items.RemoveAt(index);
            }
            else
            {
                index++;
                // The index has already moved past this row, so an empty row is removed at index -
                // 1 and the index is stepped back to compensate.
                CellRow2 row = item as CellRow2;
                if (row != null)
                {
                    int cell = 0;
                    while (cell < row.GetCount())
                    {
                        if (row[cell].GetType() == type)
                        {
                            row.RemoveItemAt(cell);
                        }
                        else
                        {
                            cell++;
                        }
                    }
                    if (row.GetCount() == 0)
                    {
                        items.RemoveAt(index - 1);
                        index--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes every occurrence compared by reference identity, not by Equals. For example, [a, b,
    /// a] with reference a leaves [b].
    /// </summary>
    public static void RemoveReference(IList<CommandResult> items, object reference)
    {
        int index = 0;
        while (index < items.Count)
        {
            if (ReferenceEquals(items[index], reference))
            {
                items.RemoveAt(index);
            }
            else
            {
                index++;
            }
        }
    }

    /// <summary>
    /// Moves a leaf item so that its bottom, with descent included, lands at y. Images, curves and
    /// font records shift by delta = y - current bottom; for example, a bottom of 10 and y of 14
    /// add 4 to each Y.
    /// </summary>
    public static void SetVerticalPosition(CommandResult item, float y)
    {
        if (item is GlyphBox)
        {
            GlyphBox glyph = (GlyphBox)item;
            float descent = glyph.GetFontMetrics().GetDescent();
            // Moves a glyph's position one descent above or below y, choosing the side from the
            // alignment convention.
            glyph.SetPosition(new PointCoord(glyph.GetPosition().X, alignment == Alignment4.BottomUp ? y + descent : y - descent));
        }
        if (item is ImageElement6)
        {
            ImageElement6 image = (ImageElement6)item;
            float delta = y - GetBottom(image, true);
            IList<PointCoord> points = image.GetPoints();
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = new PointCoord(points[i].X, points[i].Y + delta);
            }
        }
        if (item is CurveNode)
        {
            CurveNode curve = (CurveNode)item;
            float delta = y - GetBottom(curve, true);
            SlotHolder slots = curve.GetControlPoints();
            slots.SetFirstSlot(new PointCoord(slots.GetFirstSlot().X, slots.GetFirstSlot().Y + delta));
            slots.SetSecondSlot(new PointCoord(slots.GetSecondSlot().X, slots.GetSecondSlot().Y + delta));
            slots.SetThirdSlot(new PointCoord(slots.GetThirdSlot().X, slots.GetThirdSlot().Y + delta));
            slots.SetFourthSlot(new PointCoord(slots.GetFourthSlot().X, slots.GetFourthSlot().Y + delta));
            curve.SetControlPoints(slots);
        }
        if (item is FontRecord3)
        {
            FontRecord3 record = (FontRecord3)item;
            record.SetLayout(new PointCoord(record.GetLayout().X, record.GetLayout().Y + (y - GetBottom(item, true))));
        }
        // Checked last, after the leaf cases; groups have to be moved through ShiftY, which
        // recurses into the leaves.
        if (item is NodeGroup3)
        {
            throw new ArgumentException(StringTable5.Lookup(-843775862));
        }
    }

    /// <summary>
    /// Gives a new list holding a group's direct children, without descending further. A leaf comes
    /// back alone in a one-element list.
    /// </summary>
    public static List<CommandResult> GetChildList(CommandResult item)
    {
        if (!(item is NodeGroup3))
        {
            return WrapInList(item);
        }
        List<CommandResult> children = new List<CommandResult>();
        NodeGroup3 group = (NodeGroup3)item;
        for (int i = 0; i < group.GetCount(); i++)
        {
            children.Add(group[i]);
        }
        return children;
    }

    public static List<CommandResult> WrapInList(CommandResult item)
    {
        List<CommandResult> list = new List<CommandResult>();
        list.Add(item);
        return list;
    }

    /// <summary>
    /// Measures a looked-up sample string with the given metrics and takes a third of its width.
    /// </summary>
    public static float GetSpaceWidth(FontMetrics5 metrics)
    {
        return metrics.MeasureString(StringTable5.Lookup(-844881987)).Width / 3f;
    }

    /// <summary>
    /// Removes only leading repeats of value. For example, "xxab" with 'x' gives "ab", and a string
    /// made only of value gives "".
    /// </summary>
    public static string TrimLeadingChars(string text, char value)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-845011206));
        int index = 0;
        for (; index < text.Length && text[index] == value; index++)
        {
        }
        return text.Substring(index);
    }

    public static string TrimLeadingSpaces(string text)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-845011206));
        return TrimLeadingChars(text, ' ');
    }

    /// <summary>
    /// Strips trailing characters at or below ' ' unless they equal keep, and stops at the first
    /// visible or kept one. For example, "ab  " with keep '\t' gives "ab".
    /// </summary>
    public static string TrimTrailingChars(string text, char keep)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-845011206));
        int index = text.Length - 1;
        // The loop stops at index 1, so the first character is kept even when it would qualify for
        // removal. An empty string skips the loop and gives Substring(0, 0).
        for (; index > 0; index--)
        {
            char current = text[index];
            if (current > ' ' || current == keep)
            {
                break;
            }
        }
        return text.Substring(0, index + 1);
    }

    /// <summary>
    /// Trims the front first. A text made only of value becomes "" before TrimEndChars runs, so
    /// TrimEndChars' rule of keeping the first character never leaves one behind. For example,
    /// "xax" gives "a".
    /// </summary>
    public static string TrimChars(string text, char value)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-845011206));
        string result = TrimLeadingChars(text, value);
        result = TrimEndChars(result, value);
        return result;
    }

    /// <summary>
    /// Mirrors TrimTrailingChars at the front, scanning from index 0. It can return "" when every
    /// character qualifies.
    /// </summary>
    public static string TrimLeadingWhitespace(string text, char keep)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-844711529));
        int index = 0;
        for (int length = text.Length; index < length; index++)
        {
            char current = text[index];
            if (current > ' ' || current == keep)
            {
                break;
            }
        }
        return text.Substring(index);
    }

    /// <summary>
    /// Remembers whether the original text ended with a character from 0 to 32. It then trims both
    /// ends, and if so appends a looked-up marker. For example, "ab\n" becomes "ab" plus the
    /// marker.
    /// </summary>
    public static string TrimAndMarkBreak(string text)
    {
        Guard3.ArgumentNotNull(text, StringTable5.Lookup(-844711529));
        if (text.Length == 0)
        {
            return text;
        }
        bool endsWithControl = false;
        // Ends after ' ' (32); as a char loop it stops once c reaches 33.
        for (char c = '\0'; c <= ' '; c++)
        {
            if (EndsWithChar(text, c))
            {
                endsWithControl = true;
                break;
            }
        }
        // Trim removes only characters the framework treats as white space, so a trailing NUL or
        // other non-white control character stays before the marker.
        text = text.Trim();
        if (endsWithControl)
        {
            text += StringTable5.Lookup(-844756260);
        }
        return text;
    }

    /// <summary>
    /// With distinct brackets, the depth count rises on an opening and falls on a closing. With
    /// findOpening it returns the most recent opening seen since depth last returned to zero.
    /// Without it, it returns the first closing that takes depth to -1.
    /// </summary>
    public static int FindMatchingBracket(string text, BracketPair brackets, bool findOpening)
    {
        // When both characters are equal, depth can't be tracked, so the first occurrence is
        // returned whichever side is requested.
        if (brackets.GetOpeningChar() == brackets.GetClosingChar())
        {
            return text.IndexOf(brackets.GetOpeningChar());
        }
        int result = -1;
        int depth = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char current = text[i];
            if (current == brackets.GetOpeningChar())
            {
                depth++;
                if (findOpening)
                {
                    result = i;
                }
            }
            else if (current == brackets.GetClosingChar())
            {
                // Example: "a(b)c)d" without findOpening. Depth goes 1 at 1, 0 at 3, then -1 at 5,
                // so 5 is returned.
                depth--;
                if (!findOpening)
                {
                    result = i;
                    if (depth == -1)
                    {
                        return result;
                    }
                }
            }
            // Runs after the closing branch, so the early return at depth -1 comes first. A
            // balanced group clears the result, so a closed pair is not reported.
            if (depth == 0)
            {
                result = -1;
            }
        }
        return result;
    }

    /// <summary>
    /// Sets the left edge of a leaf to x. Glyphs and font records take x directly; images and
    /// curves shift every point by x minus their current left.
    /// </summary>
    internal static void SetHorizontalPosition(CommandResult item, float x)
    {
        // Checked first so that no group is half-moved; use ShiftX for groups.
        if (item is NodeGroup3)
        {
            throw new ArgumentException(StringTable5.Lookup(-843775862));
        }
        if (item is GlyphBox)
        {
            GlyphBox glyph = (GlyphBox)item;
            glyph.SetPosition(new PointCoord(x, glyph.GetPosition().Y));
        }
        if (item is ImageElement6)
        {
            ImageElement6 image = (ImageElement6)item;
            float delta = x - GetLeft(image, false);
            IList<PointCoord> points = image.GetPoints();
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = new PointCoord(points[i].X + delta, points[i].Y);
            }
        }
        if (item is CurveNode)
        {
            CurveNode curve = (CurveNode)item;
            float delta = x - GetLeft(curve, false);
            SlotHolder slots = curve.GetControlPoints();
            slots.SetFirstSlot(new PointCoord(slots.GetFirstSlot().X + delta, slots.GetFirstSlot().Y));
            slots.SetSecondSlot(new PointCoord(slots.GetSecondSlot().X + delta, slots.GetSecondSlot().Y));
            slots.SetThirdSlot(new PointCoord(slots.GetThirdSlot().X + delta, slots.GetThirdSlot().Y));
            slots.SetFourthSlot(new PointCoord(slots.GetFourthSlot().X + delta, slots.GetFourthSlot().Y));
            curve.SetControlPoints(slots);
        }
        if (item is FontRecord3)
        {
            FontRecord3 record = (FontRecord3)item;
            record.SetLayout(new PointCoord(x, record.GetLayout().Y));
        }
    }

    /// <summary>
    /// Rejects null and empty lists, then dispatches one Direction2 to the matching list fold. Down
    /// and DownLogical honour includeDescent, while the WithOutDescent directions force it off.
    /// </summary>
    private static float MeasureExtent(IList<CommandResult> items, Direction2 direction, bool includeDescent)
    {
        Guard3.ArgumentNotNull(items, StringTable5.Lookup(-844727427));
        if (items.Count == 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-843775822));
        }
        // Handles all eleven Direction2 values, including UpWithAscent.
        switch (direction)
        {
            case Direction2.Up:
                return GetTop(items, false);
            case Direction2.UpLogical:
                return GetLogicalTop(items);
            case Direction2.UpWithAscent:
                return GetTop(items, true);
            case Direction2.Down:
                return GetBottom(items, includeDescent);
            case Direction2.DownLogical:
                return GetLogicalBottom(items, includeDescent);
            case Direction2.DownWithOutDescent:
                return GetBottom(items, false);
            case Direction2.DownWithOutDescentLogical:
                return GetLogicalBottom(items, false);
            case Direction2.Left:
                return GetLeft(items);
            case Direction2.LeftLogical:
                return GetLogicalLeft(items);
            case Direction2.Right:
                return GetRight(items);
            case Direction2.RightLogical:
                return GetLogicalRight(items);
        }
        throw new ArgumentException(StringTable5.Lookup(-843775644) + direction);
    }

    /// <summary>
    /// Single-item dispatch. UpWithAscent has no case here, so it reaches the default and throws.
    /// </summary>
    private static float MeasureExtent(CommandResult item, Direction2 direction, bool includeDescent)
    {
        Guard3.ArgumentNotNull(item, StringTable5.Lookup(-844751360));
        switch (direction)
        {
            case Direction2.Up:
                return GetTop(item, false);
            case Direction2.UpLogical:
                return GetLogicalTop(item);
            case Direction2.Down:
                return GetBottom(item, includeDescent);
            case Direction2.DownLogical:
                return GetLogicalBottom(item, includeDescent);
            case Direction2.DownWithOutDescent:
                return GetBottom(item, false);
            case Direction2.DownWithOutDescentLogical:
                return GetLogicalBottom(item, false);
            case Direction2.Left:
                return GetLeft(item, false);
            case Direction2.LeftLogical:
                return GetLogicalLeft(item);
            case Direction2.Right:
                return GetRight(item, false);
            case Direction2.RightLogical:
                return GetLogicalRight(item);
            default:
                throw new ArgumentException(StringTable5.Lookup(-843775721) + direction);
        }
    }

    /// <summary>
    /// Starts from the first item and folds over all of them, the first included. Bottom is the
    /// minimum under BottomUp and the maximum otherwise. Math.Min and Math.Max return NaN if any
    /// item's value is NaN.
    /// </summary>
    private static float GetLogicalBottom(IList<CommandResult> items, bool includeDescent)
    {
        float result = GetLogicalBottom(items[0], includeDescent);
        foreach (CommandResult item in items)
        {
            float value = GetLogicalBottom(item, includeDescent);
            result = alignment == Alignment4.BottomUp ? Math.Min(result, value) : Math.Max(result, value);
        }
        return result;
    }

    /// <summary>
    /// A GroupNode4 with a non-negative height uses its origin Y, clamped at 0, so an origin Y of
    /// -5 gives 0. Other items fall back to the geometric bottom.
    /// </summary>
    private static float GetLogicalBottom(CommandResult item, bool includeDescent)
    {
        GroupNode4 group = item as GroupNode4;
        if (group != null && group.GetSize().Height >= 0f)
        {
            return Math.Max(0f, group.GetOrigin().Y);
        }
        return GetBottom(item, includeDescent);
    }

    /// <summary>
    /// Computes a geometric bottom by item type. Unrecognised types return NaN.
    /// </summary>
    private static float GetBottom(CommandResult item, bool includeDescent)
    {
        // Without descent, the glyph's position Y is used; with descent, its descent bottom.
        if (item is GlyphBox)
        {
            if (!includeDescent)
            {
                return ((GlyphBox)item).GetPosition().Y;
            }
            return ((GlyphBox)item).GetDescentBottom();
        }
        // Takes the extreme Y over all points, so the list must not be empty.
        if (item is ImageElement6)
        {
            IList<PointCoord> points = ((ImageElement6)item).GetPoints();
            double bottom = points[0].Y;
            foreach (PointCoord point in points)
            {
                bottom = alignment == Alignment4.BottomUp ? Math.Min(bottom, (double)point.Y) : Math.Max(bottom, (double)point.Y);
            }
            return (float)bottom;
        }
        // Samples the cubic Bezier formula about a thousand times over t in [0, 1]. This captures
        // the curve's extreme, which can lie between the control points, at the cost of about a
        // thousand evaluations per call.
        if (item is CurveNode)
        {
            SlotHolder slots = ((CurveNode)item).GetControlPoints();
            double bottom = slots.GetFirstSlot().Y;
            for (double t = 0d; t <= 1d; t += 0.001)
            {
                double y = Math.Pow(1d - t, 3d) * slots.GetFirstSlot().Y
                    + 3d * t * Math.Pow(1d - t, 2d) * slots.GetSecondSlot().Y
                    + 3d * Math.Pow(t, 2d) * (1d - t) * slots.GetThirdSlot().Y
                    + Math.Pow(t, 3d) * slots.GetFourthSlot().Y;
                bottom = alignment == Alignment4.BottomUp ? Math.Min(bottom, y) : Math.Max(bottom, y);
            }
            return (float)bottom;
        }
        // Layout Y is the record's top, as GetTop confirms, so the bottom is one bounds height
        // away in the direction set by alignment.
        if (item is FontRecord3)
        {
            FontRecord3 record = (FontRecord3)item;
            return record.GetLayout().Y + (alignment == Alignment4.BottomUp ? -record.GetBounds().GetHeight() : record.GetBounds().GetHeight());
        }
        // NaN seeds the fold so the first child sets the value. An empty group returns NaN, and a
        // NaN child after the first turns the whole result NaN through Math.Min or Math.Max.
        if (item is NodeGroup3)
        {
            float bottom = float.NaN;
            NodeGroup3 group = (NodeGroup3)item;
            for (int i = 0; i < group.GetCount(); i++)
            {
                float value = GetBottom(group[i], includeDescent);
                if (float.IsNaN(bottom))
                {
                    bottom = value;
                }
                else
                {
                    bottom = alignment == Alignment4.BottomUp ? Math.Min(bottom, value) : Math.Max(bottom, value);
                }
            }
            return bottom;
        }
        return float.NaN;
    }

    /// <summary>
    /// Same fold as GetLogicalBottom, but over the geometric bottoms.
    /// </summary>
    private static float GetBottom(IList<CommandResult> items, bool includeDescent)
    {
        float result = GetBottom(items[0], includeDescent);
        foreach (CommandResult item in items)
        {
            float value = GetBottom(item, includeDescent);
            result = alignment == Alignment4.BottomUp ? Math.Min(result, value) : Math.Max(result, value);
        }
        return result;
    }

    /// <summary>
    /// A GroupNode4 with a non-negative width returns its origin X. Otherwise the geometric left is
    /// used, and FontInfo items are skipped inside FormulaParser.GroupedSpan.
    /// </summary>
    private static float GetLogicalLeft(CommandResult item)
    {
        GroupNode4 group = item as GroupNode4;
        if (group != null && group.GetSize().Width >= 0f)
        {
            return group.GetOrigin().X;
        }
        // skipFonts is passed down through every nested group, so FontInfo items anywhere under
        // the span are ignored.
        return GetLeft(item, item is FormulaParser.GroupedSpan);
    }

    /// <summary>
    /// Takes the minimum of the logical lefts, starting from the first item.
    /// </summary>
    private static float GetLogicalLeft(IList<CommandResult> items)
    {
        float result = GetLogicalLeft(items[0]);
        foreach (CommandResult item in items)
        {
            result = Math.Min(result, GetLogicalLeft(item));
        }
        return result;
    }

    /// <summary>
    /// Computes a geometric left by item type; groups take the minimum over their children.
    /// </summary>
    private static float GetLeft(CommandResult item, bool skipFonts)
    {
        if (item is GlyphBox)
        {
            return ((GlyphBox)item).GetPosition().X;
        }
        if (item is ImageElement6)
        {
            IList<PointCoord> points = ((ImageElement6)item).GetPoints();
            float left = points[0].X;
            foreach (PointCoord point in points)
            {
                left = Math.Min(left, point.X);
            }
            return left;
        }
        if (item is CurveNode)
        {
            SlotHolder slots = ((CurveNode)item).GetControlPoints();
            double left = slots.GetFirstSlot().X;
            for (double t = 0d; t <= 1d; t += 0.001)
            {
                double x = Math.Pow(1d - t, 3d) * slots.GetFirstSlot().X
                    + 3d * t * Math.Pow(1d - t, 2d) * slots.GetSecondSlot().X
                    + 3d * Math.Pow(t, 2d) * (1d - t) * slots.GetThirdSlot().X
                    + Math.Pow(t, 3d) * slots.GetFourthSlot().X;
                left = Math.Min(left, x);
            }
            return (float)left;
        }
        if (item is FontRecord3)
        {
            return ((FontRecord3)item).GetLayout().X;
        }
        // float.MaxValue never wins a minimum, so a skipped FontInfo can't become the left edge.
        // Without skipFonts the item falls through to the later checks.
        if (item is FontInfo)
        {
            if (skipFonts)
            {
                return float.MaxValue;
            }
        }
        if (item is NodeGroup3)
        {
            float left = float.NaN;
            NodeGroup3 group = (NodeGroup3)item;
            for (int i = 0; i < group.GetCount(); i++)
            {
                float value = GetLeft(group[i], skipFonts);
                // The IsNaN test lets the first child set the value. A later NaN child fails value
                // < left and is ignored, unlike the Math.Min folds elsewhere.
                if (value < left || float.IsNaN(left))
                {
                    left = value;
                }
            }
            // Adds a GroupNode4 transform's X offset after the children are measured, so the left
            // edge reflects that offset.
            if (item is GroupNode4)
            {
                GroupNode4 node = (GroupNode4)item;
                if (node.GetTransform() != null)
                {
                    left += node.GetTransform().GetOffsetX();
                }
            }
            return left;
        }
        return float.NaN;
    }

    /// <summary>
    /// Takes the minimum of the geometric lefts without skipping fonts.
    /// </summary>
    private static float GetLeft(IList<CommandResult> items)
    {
        float result = GetLeft(items[0], false);
        foreach (CommandResult item in items)
        {
            result = Math.Min(result, GetLeft(item, false));
        }
        return result;
    }

    /// <summary>
    /// A sized GroupNode4 spans from origin X to origin X plus width. Otherwise this matches
    /// GetLogicalLeft with the right edge.
    /// </summary>
    private static float GetLogicalRight(CommandResult item)
    {
        GroupNode4 group = item as GroupNode4;
        if (group != null && group.GetSize().Width >= 0f)
        {
            float left = group.GetOrigin().X;
            SizeF size = group.GetSize();
            return left + size.Width;
        }
        return GetRight(item, item is FormulaParser.GroupedSpan);
    }

    /// <summary>
    /// Takes the maximum of the logical rights, starting from the first item.
    /// </summary>
    private static float GetLogicalRight(IList<CommandResult> items)
    {
        float result = GetLogicalRight(items[0]);
        foreach (CommandResult item in items)
        {
            result = Math.Max(result, GetLogicalRight(item));
        }
        return result;
    }

    /// <summary>
    /// The right-edge counterpart of GetLeft: maximum X for points and curves, and the GroupNode4
    /// transform's X offset added to groups.
    /// </summary>
    private static float GetRight(CommandResult item, bool skipFonts)
    {
        if (item is GlyphBox)
        {
            GlyphBox glyph = (GlyphBox)item;
            // Starts from GetStartX, not from the position X that GetLeft reads, and adds the
            // extent width.
            return glyph.GetStartX() + glyph.GetExtent().GetWidth();
        }
        if (item is ImageElement6)
        {
            IList<PointCoord> points = ((ImageElement6)item).GetPoints();
            float right = points[0].X;
            foreach (PointCoord point in points)
            {
                right = Math.Max(right, point.X);
            }
            return right;
        }
        if (item is CurveNode)
        {
            SlotHolder slots = ((CurveNode)item).GetControlPoints();
            double right = slots.GetFirstSlot().X;
            for (double t = 0d; t <= 1d; t += 0.001)
            {
                double x = Math.Pow(1d - t, 3d) * slots.GetFirstSlot().X
                    + 3d * t * Math.Pow(1d - t, 2d) * slots.GetSecondSlot().X
                    + 3d * Math.Pow(t, 2d) * (1d - t) * slots.GetThirdSlot().X
                    + Math.Pow(t, 3d) * slots.GetFourthSlot().X;
                right = Math.Max(right, x);
            }
            return (float)right;
        }
        if (item is FontRecord3)
        {
            FontRecord3 record = (FontRecord3)item;
            return record.GetLayout().X + record.GetBounds().GetWidth();
        }
        // float.MinValue never wins a maximum, so a skipped FontInfo is ignored here as well.
        if (item is FontInfo)
        {
            if (skipFonts)
            {
                return float.MinValue;
            }
        }
        if (item is NodeGroup3)
        {
            NodeGroup3 group = (NodeGroup3)item;
            float right = float.NaN;
            for (int i = 0; i < group.GetCount(); i++)
            {
                float value = GetRight(group[i], skipFonts);
                if (value > right || float.IsNaN(right))
                {
                    right = value;
                }
            }
            if (item is GroupNode4)
            {
                GroupNode4 node = (GroupNode4)item;
                if (node.GetTransform() != null)
                {
                    right += node.GetTransform().GetOffsetX();
                }
            }
            return right;
        }
        return float.NaN;
    }

    /// <summary>
    /// Takes the maximum of the geometric rights without skipping fonts.
    /// </summary>
    private static float GetRight(IList<CommandResult> items)
    {
        float result = GetRight(items[0], false);
        foreach (CommandResult item in items)
        {
            result = Math.Max(result, GetRight(item, false));
        }
        return result;
    }

    /// <summary>
    /// Computes a logical top. Glyphs use font metrics, sized GroupNode4 items use origin and
    /// height, other groups fold over their children, and everything else uses the geometric top.
    /// </summary>
    private static float GetLogicalTop(CommandResult item)
    {
        if (item is GlyphBox)
        {
            GlyphBox glyph = (GlyphBox)item;
            // A FixedTextNode's top is its position Y itself, with no metric offset.
            if (item is FixedTextNode)
            {
                return glyph.GetPosition().Y;
            }
            // Offsets by ascent minus descent in the alignment's upward direction. For example,
            // with Y 100, ascent 10 and descent 3 under the non-BottomUp convention, the top is
            // 93.
            return glyph.GetPosition().Y + (alignment == Alignment4.BottomUp ? 1 : -1) * (glyph.GetFontMetrics().GetAscent() - glyph.GetFontMetrics().GetDescent());
        }
        if (item is NodeGroup3)
        {
            GroupNode4 node = item as GroupNode4;
            // A non-negative height means the group carries its own size. Origin Y is then its
            // logical bottom, and the top is one height away.
            if (node != null && node.GetSize().Height >= 0f)
            {
                return node.GetOrigin().Y + (alignment == Alignment4.BottomUp ? 1 : -1) * node.GetSize().Height;
            }
            NodeGroup3 group = (NodeGroup3)item;
            float top = float.NaN;
            for (int i = 0; i < group.GetCount(); i++)
            {
                float value = GetLogicalTop(group[i]);
                if (float.IsNaN(top))
                {
                    top = value;
                }
                else
                {
                    top = alignment == Alignment4.BottomUp ? Math.Max(top, value) : Math.Min(top, value);
                }
            }
            return top;
        }
        return GetTop(item, false);
    }

    /// <summary>
    /// Top is the maximum under BottomUp and the minimum otherwise, starting from the first item.
    /// </summary>
    private static float GetLogicalTop(IList<CommandResult> items)
    {
        float result = GetLogicalTop(items[0]);
        foreach (CommandResult item in items)
        {
            float value = GetLogicalTop(item);
            result = alignment == Alignment4.BottomUp ? Math.Max(result, value) : Math.Min(result, value);
        }
        return result;
    }

    /// <summary>
    /// Takes the top over the geometric tops; withAscent chooses each glyph's ascent top instead of
    /// its extent-based top.
    /// </summary>
    private static float GetTop(IList<CommandResult> items, bool withAscent)
    {
        float result = GetTop(items[0], withAscent);
        foreach (CommandResult item in items)
        {
            float value = GetTop(item, withAscent);
            result = alignment == Alignment4.BottomUp ? Math.Max(result, value) : Math.Min(result, value);
        }
        return result;
    }

    /// <summary>
    /// Computes a geometric top by item type, using the same per-type rules as GetBottom with the
    /// comparison reversed.
    /// </summary>
    private static float GetTop(CommandResult item, bool withAscent)
    {
        if (item is GlyphBox)
        {
            GlyphBox glyph = (GlyphBox)item;
            if (withAscent)
            {
                return glyph.GetAscentTop();
            }
            // Adds or subtracts the extent height from position Y depending on alignment.
            return glyph.GetPosition().Y + (alignment == Alignment4.BottomUp ? glyph.GetExtent().GetHeight() : -glyph.GetExtent().GetHeight());
        }
        if (item is ImageElement6)
        {
            IList<PointCoord> points = ((ImageElement6)item).GetPoints();
            float top = points[0].Y;
            foreach (PointCoord point in points)
            {
                top = alignment == Alignment4.BottomUp ? Math.Max(top, point.Y) : Math.Min(top, point.Y);
            }
            return top;
        }
        if (item is CurveNode)
        {
            SlotHolder slots = ((CurveNode)item).GetControlPoints();
            double top = slots.GetFirstSlot().Y;
            for (double t = 0d; t <= 1d; t += 0.001)
            {
                double y = Math.Pow(1d - t, 3d) * slots.GetFirstSlot().Y
                    + 3d * t * Math.Pow(1d - t, 2d) * slots.GetSecondSlot().Y
                    + 3d * Math.Pow(t, 2d) * (1d - t) * slots.GetThirdSlot().Y
                    + Math.Pow(t, 3d) * slots.GetFourthSlot().Y;
                top = alignment == Alignment4.BottomUp ? Math.Max(top, y) : Math.Min(top, y);
            }
            return (float)top;
        }
        // Layout Y serves as the top, and GetBottom measures the bounds height from it.
        if (item is FontRecord3)
        {
            FontRecord3 record = (FontRecord3)item;
            return record.GetLayout().Y;
        }
        if (item is NodeGroup3)
        {
            NodeGroup3 group = (NodeGroup3)item;
            float top = float.NaN;
            for (int i = 0; i < group.GetCount(); i++)
            {
                float value = GetTop(group[i], withAscent);
                if (float.IsNaN(top))
                {
                    top = value;
                }
                else
                {
                    top = alignment == Alignment4.BottomUp ? Math.Max(top, value) : Math.Min(top, value);
                }
            }
            return top;
        }
        return float.NaN;
    }

    /// <summary>
    /// Accepts null and empty text and returns false for both.
    /// </summary>
    private static bool EndsWithChar(string text, char value)
    {
        int length = 0;
        if (text != null)
        {
            length = text.Length;
        }
        return length > 0 && text[length - 1] == value;
    }

    /// <summary>
    /// Mixes the two strings' hash codes as 37·(37·17 + h1) + h2 in int arithmetic and uses the
    /// decimal text of that as the key. Neither argument may be null. string.GetHashCode can differ
    /// between processes, so keys only match within one run.
    /// </summary>
    private static string CombineHashKey(string first, string second)
    {
        int hash = 17;
        hash = 37 * hash + first.GetHashCode();
        hash = 37 * hash + second.GetHashCode();
        return hash.ToString();
    }

    /// <summary>
    /// Standard 2D rotation by angle radians: a positive angle turns counterclockwise in a Y-up
    /// frame. For example, (1, 0) turned by π/2 gives (0, 1), up to rounding.
    /// </summary>
    private static double[] Rotate(double x, double y, double angle)
    {
        double[] result = new double[2];
        result[0] = x * Math.Cos(angle) - y * Math.Sin(angle);
        result[1] = x * Math.Sin(angle) + y * Math.Cos(angle);
        return result;
    }

    /// <summary>
    /// The loop stops at index 1, so the first character is always kept, matching
    /// TrimTrailingChars. TrimChars depends on the leading pass having already removed value from
    /// the front.
    /// </summary>
    private static string TrimEndChars(string text, char value)
    {
        int index = text.Length - 1;
        for (; index > 0; index--)
        {
            if (text[index] != value)
            {
                break;
            }
        }
        return text.Substring(0, index + 1);
    }

    /// <summary>
    /// Next(100) gives 0 to 99, of which 50 are even, so each call is true with probability one
    /// half. A new Random is created on every call.
    /// </summary>
    public static bool NextRandomBool()
    {
        return (new Random().Next(100) & 1) == 0;
    }

    /// <summary>
    /// Splits the text into number and unit, parses the number, and converts it to points by unit.
    /// Three units go through Guard3 conversions, one returns the value as is, and one scales by
    /// 12. An unknown or missing unit throws.
    /// </summary>
    public static float ParseMeasure(string text)
    {
        string unit = string.Empty;
        // After this, text holds only the number part, so the missing-unit message reports the
        // number rather than the original input.
        text = SplitNumberAndUnit(text, out unit);
        if (string.IsNullOrEmpty(unit))
        {
            throw new ArgumentException(StringTable5.Lookup(-843775685) + text);
        }
        float value;
        try
        {
            // float.Parse follows the current culture's number format, and a FormatException is
            // rethrown as ArgumentException.
            value = float.Parse(text);
        }
        catch (FormatException)
        {
            throw new ArgumentException(StringTable5.Lookup(-843776419));
        }
        if (unit.Equals(StringTable5.Lookup(-844740166)))
        {
            return Guard3.MillimetersToPoints(value);
        }
        if (unit.Equals(StringTable5.Lookup(-844740024)))
        {
            return Guard3.CentimetersToPoints(value);
        }
        if (unit.Equals(StringTable5.Lookup(-844740031)))
        {
            return Guard3.InchesToPoints(value);
        }
        if (unit.Equals(StringTable5.Lookup(-844752525)))
        {
            return value;
        }
        if (unit.Equals(StringTable5.Lookup(-844740001)))
        {
            return value * 12f;
        }
        throw new ArgumentException(StringTable5.Lookup(-843775516) + unit);
    }

    /// <summary>
    /// Collects characters into the number until the first character outside digits, '.', ' ', '+'
    /// and '-'. From then on, everything, digits included, goes to the unit. For example, "12.5 mm"
    /// gives "12.5" and "mm", while "1e3pt" gives "1" and "e3pt".
    /// </summary>
    public static string SplitNumberAndUnit(string text, out string unitPart)
    {
        string number = string.Empty;
        string unit = string.Empty;
        bool inUnit = false;
        for (int i = 0; i < text.Length; i++)
        {
            if (!inUnit)
            {
                if (char.IsDigit(text[i]) || text[i] == '.' || text[i] == ' ' || text[i] == '+' || text[i] == '-')
                {
                    number = number + text[i];
                    continue;
                }
            }
            // Once inUnit is set the number check above is skipped, so the split happens only
            // once.
            unit = unit + text[i];
            inUnit = true;
        }
        unit = unit.Trim();
        number = number.Trim();
        unitPart = unit;
        // An empty number part is replaced by a looked-up fallback string, and the unit is still
        // returned.
        if (number != string.Empty)
        {
            return number;
        }
        return StringTable5.Lookup(-844755877);
    }

    /// <summary>
    /// Keeps text up to the first occurrence of the looked-up marker, left-trimmed, and re-appends
    /// the marker, so anything after it is dropped. Without the marker, only leading white space is
    /// removed.
    /// </summary>
    public static string TrimBeforeSuffix(string text)
    {
        int index = text.IndexOf(StringTable5.Lookup(-843789648));
        if (index == -1)
        {
            return text.TrimStart();
        }
        return text.Substring(0, index).TrimStart() + StringTable5.Lookup(-843789648);
    }

    /// <summary>
    /// For example, 180 gives π and 90 gives π/2.
    /// </summary>
    public static double ToRadians(int degrees)
    {
        return Math.PI * degrees / 180d;
    }

    /// <summary>
    /// Appends the separator after every item, the last included. Items must be non-null because
    /// ToString is called on each one.
    /// </summary>
    public static string JoinWithSeparator(IList<object> items)
    {
        StringBuilder builder = new StringBuilder();
        foreach (object item in items)
        {
            builder.Append(item.ToString()).Append(StringTable5.Lookup(-844758424));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Moves items from the end of the list into the result, keeping their order, until a Size3 is
    /// reached; the Size3 stays. For example, [a, S, b, c] returns [b, c] and leaves [a, S]. With
    /// no Size3 present, the whole list moves.
    /// </summary>
    public static IList<CommandResult> TakeTrailingItems(IList<CommandResult> items)
    {
        IList<CommandResult> result = new List<CommandResult>();
        for (int i = items.Count - 1; i >= 0; i--)
        {
            CommandResult item = items[i];
            if (item is Size3)
            {
                break;
            }
            result.Insert(0, item);
            items.RemoveAt(i);
        }
        return result;
    }

    /// <summary>
    /// Keeps non-empty strings in order; elements must be non-null because Length is read on each
    /// one.
    /// </summary>
    public static string[] RemoveEmptyStrings(string[] values)
    {
        List<string> result = new List<string>();
        foreach (string value in values)
        {
            if (value.Length > 0)
            {
                result.Add(value);
            }
        }
        return result.ToArray();
    }

    public static List<string> RemoveEmptyStrings(List<string> values)
    {
        List<string> result = new List<string>();
        foreach (string value in values)
        {
            if (value.Length > 0)
            {
                result.Add(value);
            }
        }
        return result;
    }

    /// <summary>
    /// Reads the embedded XML and stores each recognised entry's text under the combined key of its
    /// key and category. A later entry with the same combined key overwrites an earlier one.
    /// </summary>
    private static void LoadLocalizedStrings()
    {
        XmlDocument document = new XmlDocument();
        // With no resolver, Load doesn't fetch external resources such as DTDs or entities
        // referenced by the document.
        document.XmlResolver = null;
        using (Stream stream = PlatformHelper.OpenEmbeddedResourceIn(Guard3.ResourceNamespace, StringTable5.Lookup(-844749097), typeof(TextUtils).Assembly))
        {
            document.Load(stream);
        }
        if (document.DocumentElement != null)
        {
            foreach (XmlNode entry in document.DocumentElement.ChildNodes)
            {
                // Only top-level elements with the looked-up entry name are read; other nodes are
                // skipped.
                if (entry.Name != StringTable5.Lookup(-844748956))
                {
                    continue;
                }
                string text = null;
                string category = null;
                string key = null;
                foreach (XmlNode child in entry.ChildNodes)
                {
                    // Takes the inner text of each child's first node. Children without content
                    // are ignored, and the field they would set stays null.
                    if (child.ChildNodes.Count > 0)
                    {
                        string value = child.ChildNodes[0].InnerText;
                        string name = child.Name;
                        if (name == StringTable5.Lookup(-844749392))
                        {
                            text = value;
                        }
                        else if (name == StringTable5.Lookup(-844748951))
                        {
                            category = value;
                        }
                        else if (name == StringTable5.Lookup(-844748934))
                        {
                            key = value;
                        }
                    }
                }
                // An entry missing its key or category leaves that value null, and CombineHashKey
                // then calls GetHashCode on it.
                localizedStrings[CombineHashKey(key, category)] = text;
            }
        }
    }

    /// <summary>
    /// Creates a black text layout from a looked-up string at (x, y) through the current context's
    /// graphics factory. It always passes TopDown, whatever the static alignment field holds.
    /// </summary>
    public static GlyphBox CreateTextElement(float x, float y, FontSpec2 font)
    {
        IGraphicsFactory factory = AppContext2.GetCurrent().GetGraphicsFactory();
        string text = StringTable5.Lookup(-843775606);
        Color2 color = Color2.Black;
        return factory.CreateTextLayout(text, color, x, y, font.GetFontName(), font.GetFontStyle(), font.GetFontSize(), Alignment4.TopDown);
    }

    /// <summary>
    /// An immutable pair of opening and closing characters, read by FindNthClosingBracket and
    /// FindMatchingBracket.
    /// </summary>
    internal sealed class BracketPair
    {
        private readonly char closing;
        private readonly char opening;

        internal BracketPair(char opening, char closing)
        {
            this.opening = opening;
            this.closing = closing;
        }

        /// <summary>
        /// Shared instances; FindMatchingBracket treats a pair whose two characters are equal as a
        /// special case.
        /// </summary>
        public static readonly BracketPair Braces = new BracketPair('{', '}');
        public static readonly BracketPair Parentheses = new BracketPair('(', ')');
        public static readonly BracketPair SquareBrackets = new BracketPair('[', ']');

        public char GetClosingChar()
        {
            return closing;
        }

        public char GetOpeningChar()
        {
            return opening;
        }
    }

    /// <summary>
    /// A value with its symbol; the static list orders the numerals for the greedy conversion in
    /// ToRomanNumeral.
    /// </summary>
    private sealed class RomanNumeral
    {
        private static readonly RomanNumeral OneHundred;
        private static readonly RomanNumeral FourHundred;
        private static readonly RomanNumeral NineHundred;
        private static readonly RomanNumeral FiveHundred;
        private static readonly RomanNumeral One;
        private static readonly RomanNumeral Four;
        private static readonly RomanNumeral Nine;
        private static readonly RomanNumeral Fifty;
        private static readonly RomanNumeral OneThousand;
        private static readonly RomanNumeral Five;
        private static readonly RomanNumeral Ten;
        private static readonly RomanNumeral Ninety;
        private static readonly RomanNumeral Forty;
        private static readonly List<RomanNumeral> all;
        private readonly int value;
        private readonly string symbol;

        /// <summary>
        /// Fields are assigned in declaration order, and all is created before FillAll so the list
        /// exists when it is filled.
        /// </summary>
        static RomanNumeral()
        {
            OneHundred = new RomanNumeral(100, StringTable5.Lookup(-844881923));
            FourHundred = new RomanNumeral(400, StringTable5.Lookup(-843618777));
            NineHundred = new RomanNumeral(900, StringTable5.Lookup(-844939001));
            FiveHundred = new RomanNumeral(500, StringTable5.Lookup(-844728932));
            One = new RomanNumeral(1, StringTable5.Lookup(-844737606));
            Four = new RomanNumeral(4, StringTable5.Lookup(-844183473));
            Nine = new RomanNumeral(9, StringTable5.Lookup(-844334053));
            Fifty = new RomanNumeral(50, StringTable5.Lookup(-844881995));
            OneThousand = new RomanNumeral(1000, StringTable5.Lookup(-844881987));
            Five = new RomanNumeral(5, StringTable5.Lookup(-844883851));
            Ten = new RomanNumeral(10, StringTable5.Lookup(-844883963));
            Ninety = new RomanNumeral(90, StringTable5.Lookup(-843618806));
            Forty = new RomanNumeral(40, StringTable5.Lookup(-843618719));
            all = new List<RomanNumeral>();
            FillAll();
        }

        private RomanNumeral(int value, string symbol)
        {
            this.value = value;
            this.symbol = symbol;
        }

        /// <summary>
        /// This descending order, with 900, 400, 90, 40, 9 and 4 placed between their neighbours,
        /// is what makes the greedy loop produce subtractive forms.
        /// </summary>
        private static void FillAll()
        {
            all.Add(OneThousand);
            all.Add(NineHundred);
            all.Add(FiveHundred);
            all.Add(FourHundred);
            all.Add(OneHundred);
            all.Add(Ninety);
            all.Add(Fifty);
            all.Add(Forty);
            all.Add(Ten);
            all.Add(Nine);
            all.Add(Five);
            all.Add(Four);
            all.Add(One);
        }

        public static IEnumerable<RomanNumeral> GetAll()
        {
            return all;
        }

        public int GetValue()
        {
            return value;
        }

        public string GetSymbol()
        {
            return symbol;
        }
    }

    /// <summary>
    /// Values select an edge in MeasureExtent. The list overload handles all eleven, while the
    /// single-item overload has no case for UpWithAscent.
    /// </summary>
    public enum Direction2 : int
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
        UpWithAscent = 4,
        DownWithOutDescent = 5,
        DownWithOutDescentLogical = 6,
        UpLogical = 7,
        DownLogical = 8,
        LeftLogical = 9,
        RightLogical = 10,
    }
}
