/*
 * Several separate pieces live here. An SVG text content element exposes DOM members that count
 * characters across its subtree and estimate the rendered width of a character range. It builds
 * that estimate from computed style values of its child nodes, falling back to its own style or to
 * fixed defaults. There is also a serializer that formats a point's X and Y through a looked-up
 * format string, a builder that wraps every container item in a RepeatGroupRewriter, and a table
 * that fills an array of ushort values from a big-endian reader.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGTextContentElement")]
[Priority(PriorityLevel.Level3)]
internal class SvgTextContentElement : SvgGraphicsElement
{
    /// <summary>
    /// Created on the first read of TextLength and reused afterwards. It is bound to this element
    /// and to a looked-up attribute name.
    /// </summary>
    private AnimatedLength2 textLength;
    /// <summary>
    /// Created on the first read of LengthAdjust and then reused, so every later call reads through
    /// the same provider.
    /// </summary>
    private LengthAdjustProvider lengthAdjust;

    [DomName("textLength")]
    public LengthValue4 TextLength
    {
        get
        {
            if (textLength == null)
            {
                textLength = new AnimatedLength2(this, StringTable5.Lookup(-844919783));
            }
            return textLength.GetValue();
        }
    }

    [DomName("lengthAdjust")]
    public AdjustValue LengthAdjust
    {
        get
        {
            if (lengthAdjust == null)
            {
                lengthAdjust = new LengthAdjustProvider(this);
            }
            return lengthAdjust.GetValue();
        }
    }

    [DomName("getNumberOfChars")]
    public long GetNumberOfChars()
    {
        // Counts over the subtree rooted at this element itself, so an element that is not
        // displayed reports 0 even when its children hold text.
        return GetNumberOfChars(this);
    }

    private long GetNumberOfChars(Node3 node)
    {
        // Type 1 nodes add up their children only when they are a displayed SvgElement, and type 3
        // nodes add the length of their Data. Anything else adds 0. Example: a displayed element
        // holding text "ab" and a displayed child element with text "cde" gives 2 + 3 = 5.
        switch (node.NodeType)
        {
            case 1:
                // An element that is not an SvgElement counts as 0, and none of its descendants'
                // text is counted either.
                SvgElement element = node as SvgElement;
                if (element != null && element.IsDisplayed())
                {
                    long count = 0;
                    foreach (Node3 n in Node3.ChildIterator.Enumerate(node))
                    {
                        count += GetNumberOfChars(n);
                    }
                    return (count);
                }
                else
                    return (0);

            case 3:
                return (((TextNode6)node).Data.Length);

            default:
                break;
        }
        return (0);

    }

    [DomName("getComputedTextLength")]
    public float GetComputedTextLength()
    {
        var textContentElement = this;
        // Asks for the full range starting at 0, so the result covers every counted character.
        return textContentElement.GetSubStringLength(0, (ulong)textContentElement.GetNumberOfChars());
    }

    [DomName("getSubStringLength")]
    internal float GetSubStringLength(ulong charnum, ulong nchars)
    {
        var num1 = GetNumberOfChars();
        // A charnum equal to the count is accepted; the range is then empty and the method returns
        // 0 further down.
        if (charnum > (ulong)num1)
            ErrorHelper.ThrowErrorCode1();

        if (nchars == 0)
            return 0f;

        // The range is [start, end) with end clamped to the count. Example: with 10 characters,
        // charnum 8 and nchars 5, end 13 is clamped to 10, so 2 characters are measured.
        var startCharNum = (long)charnum;
        var num3 = startCharNum + (long)nchars;
        if (num3 > num1)
            num3 = num1;
        if (startCharNum >= num3)
            return 0f;

        var result = 0.0f;
        long currentCharNum = 0;
        // Walks direct children only and keeps a running offset. Each child's character count,
        // including nested text, marks out that child's span within the range.
        foreach (Node3 n in Node3.ChildIterator.Enumerate(this))
        {
            var numberOfChars = GetNumberOfChars(n);
            if (numberOfChars == 0) continue;
            var nodeStartCharNum = currentCharNum;
            var nodeEndCharNum = currentCharNum + numberOfChars;
            // A child whose span lies wholly outside the range only moves the offset forward.
            if (nodeEndCharNum <= startCharNum || nodeStartCharNum >= num3)
            {
                currentCharNum = nodeEndCharNum;
                continue;
            }

            // Each character's width is the value from GetCharWidth scaled by 0.7.
            var charWidth = GetCharWidth(n) * 0.7f;
            var leftBearing = GetLeftBearing(n);
            var rightBearing = GetRightBearing(n);
            var num6 = Math.Max(startCharNum, nodeStartCharNum);
            // Overlap of the child's span with the range. Example: child span 4..9 and range 2..7
            // give num6 = 4 and num7 = 3, adding 3 × width plus 2 × left bearing plus 2 × right
            // bearing.
            var num7 = (int)(Math.Min(num3, nodeEndCharNum) - num6);
            if (num7 > 0)
            {
                // A single character adds only its width, with no bearings, because bearings are
                // counted once per gap between characters.
                if (num7 == 1)
                {
                    result += charWidth;
                }
                else
                {
                    result += num7 * charWidth;
                    result += (num7 - 1) * leftBearing;
                    result += (num7 - 1) * rightBearing;
                }
            }
            currentCharNum = nodeEndCharNum;
        }

        return (result);
    }

    private float GetCharWidth(Node3 n)
    {
        // A node that is not an Element6, or whose style lookup yields nothing of primitive type
        // 5, falls back to GetContextFontSize of this element.
        var t = n as Element6;
        if (t != null)
        {
            DocumentContext document = t.OwnerDocument;
            if (document != null && document.Context != null && document.Context.Window != null)
            {
                // Any exception from the style lookup is swallowed, and the fallback value is used
                // instead.
                try
                {
                    var wnd = document.Context.Window as IComputedStyleProvider;
                    if (wnd != null)
                    {
                        var s = wnd.GetComputedStyle(t).GetPropertyCSSValue(StringTable5.Lookup(-844736787));
                        if (s != null)
                        {
                            var number = s as PrimitiveValue;
                            if (number != null
                                && number.PrimitiveType == 5)
                            {
                                return (number.GetFloatValue(5));
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        return (GetContextFontSize());
    }

    private float GetLeftBearing(Node3 n)
    {
        var t = n as Element6;
        if (t != null)
        {
            DocumentContext document = t.OwnerDocument;
            if (document != null && document.Context != null && document.Context.Window != null)
            {
                try
                {
                    var wnd = document.Context.Window as IComputedStyleProvider;
                    if (wnd != null)
                    {
                        var s = wnd.GetComputedStyle(t).GetPropertyCSSValue(StringTable5.Lookup(-844738376));
                        if (s != null)
                        {
                            var number = s as PrimitiveValue;
                            if (number != null)
                            {
                                // Primitive type 5 is returned as is, while type 3 is multiplied
                                // by GetCharWidth without the 0.7 scale.
                                if (number.PrimitiveType == 5)
                                {
                                    return (number.GetFloatValue(5));
                                }
                                else if (number.PrimitiveType == 3)
                                {
                                    var charWidth = GetCharWidth(n);
                                    return (number.GetFloatValue(3) * charWidth);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        // With no usable value the bearing adds nothing to the sum.
        return (0);
    }

    private float GetRightBearing(Node3 n)
    {
        var t = n as Element6;
        if (t != null)
        {
            DocumentContext document = t.OwnerDocument;
            if (document != null && document.Context != null && document.Context.Window != null)
            {
                try
                {
                    var wnd = document.Context.Window as IComputedStyleProvider;
                    if (wnd != null)
                    {
                        var s = wnd.GetComputedStyle(t).GetPropertyCSSValue(StringTable5.Lookup(-844955222));
                        if (s != null)
                        {
                            var number = s as PrimitiveValue;
                            if (number != null)
                            {
                                if (number.PrimitiveType == 5)
                                {
                                    return (number.GetFloatValue(5));
                                }
                                else if (number.PrimitiveType == 23)
                                {
                                    return (0);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        return (0);
    }

    private float GetContextFontSize()
    {
        // Reads this element's own computed style, so it does not depend on which child is being
        // measured.
        Element6 t = this;
        if (t != null)
        {
            DocumentContext document = t.OwnerDocument;
            if (document != null && document.Context != null && document.Context.Window != null)
            {
                try
                {
                    var wnd = document.Context.Window as IComputedStyleProvider;
                    if (wnd != null)
                    {
                        var s = wnd.GetComputedStyle(t).GetPropertyCSSValue(StringTable5.Lookup(-844736787));
                        if (s != null)
                        {
                            var number = s as PrimitiveValue;
                            if (number != null
                                && number.PrimitiveType == 5)
                            {
                                return (number.GetFloatValue(5));
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        // Used when this element has no document, context, window or type 5 value, or when the
        // lookup throws.
        return (16);
    }
}

internal sealed class PointFormatter2 : TypedSerializerBase<Point2>
{
    public override string SerializeItem(Point2 item, FormatProvider context)
    {
        // Argument 0 is the ',' separator, and arguments 1 and 2 are X and Y already turned into
        // strings by ConverterRegistry.
        string format = StringTable5.Lookup(-844913073);
        object charObject = ',';
        var arg1 = ConverterRegistry.FormatValue<float>(item.X);
        var arg2 = ConverterRegistry.FormatValue<float>(item.Y);

        return string.Format(format, charObject, arg1, arg2);
    }
}

internal sealed class ItemsBuilder : ElementsBase
{
    protected override void BuildItems()
    {
        // The array matches the item count, and slot i wraps item i in a RepeatGroupRewriter. An
        // item that is not an ItemCollection8 throws with the container's name, leaving later
        // slots unset.
        Items = new ItemBase[Container.GetItems().Count];
        for (var i = 0; i < Container.GetItems().Count; i++)
        {
            var link = Container.GetItems()[i] as ItemCollection8;
            if (link == null)
            {
                throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844789689), Container.GetName()));
            }
            Items[i] = new RepeatGroupRewriter(link, Container);
        }
    }
}

internal sealed class DataHolder : TableBase
{
    /// <summary>
    /// Stays null until WriteData runs, so GetLength and GetData are meaningful only after that
    /// call.
    /// </summary>
    private ushort[] values;

    internal int GetLength()
    {
        return GetData().Length;
    }

    internal ushort[] GetData()
    {
        return values;
    }

    private void SetData(ushort[] value)
    {
        values = value;
    }

    public override void WriteData(BigEndianReader2 data)
    {
        // The reader is moved past Offset first, and the decoded values then replace any array
        // held before.
        data.Skip(Offset);
        SetData(TableBase.ReadValues(data).ToArray());
    }
}
