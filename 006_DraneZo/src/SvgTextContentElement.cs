/*
 * Exposes text-content scripting members for an SVG element: lazily created textLength and
 * lengthAdjust bindings, a character count and an estimated substring length. Characters are
 * counted recursively: a node of type 3 adds its data length, and an element adds its children's
 * counts only when IsFeatureDisabled() returns true. GetSubStringLength walks the direct children,
 * skips those outside the requested range and estimates each overlapping run from computed style
 * values resolved through the document's browser window. Every style lookup swallows exceptions
 * and falls back: font size to this element's own size and then 16, spacing to 0.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGTextContentElement")]
[Scope(ElementKind.Abstract)]
internal class SvgTextContentElement : SvgGraphicsElement
{
    private AnimatedLength textLength;
    private AnimatedEnumerationBinding lengthAdjust;

    [Tag("textLength")]
    public LengthBinder TextLength
    {
        get
        {
            // Created on first access and cached, so later reads reuse the same binding.
            if (textLength == null)
            {
                textLength = new AnimatedLength(this, StringDecoder2.GetString(1580345560));
            }

            return textLength.GetTypedValue();
        }
    }

    [Tag("lengthAdjust")]
    public BlendMode5 LengthAdjust
    {
        get
        {
            if (lengthAdjust == null)
            {
                lengthAdjust = new AnimatedEnumerationBinding(this);
            }

            return lengthAdjust.GetTypedValue();
        }
    }

    [Tag("getNumberOfChars")]
    public long GetNumberOfChars()
    {
        return CountChars(this);
    }

    private long CountChars(Node4 node)
    {
        // Type 1 is handled as an element and type 3 as text (cast to TextNode5); every other node
        // type counts as zero.
        ushort nodeType = node.NodeType;
        if (nodeType != 1)
        {
            if (nodeType == 3)
            {
                return ((TextNode5)node).Data.Length;
            }
        }
        else
        {
            SvgElement sourceNode = node as SvgElement;
            if (sourceNode == null || !sourceNode.IsFeatureDisabled())
            {
                return 0;
            }

            // Recursion means nested text at any depth adds to the total.
            long count = 0;
            foreach (Node4 child in Node4.NodeAccess.GetChildNodeList(node))
            {
                count += CountChars(child);
            }
            return count;
        }
        return 0;
    }

    [Tag("getComputedTextLength")]
    public float GetComputedTextLength()
    {
        // Measures the full range from index 0 to the current character count.
        return GetSubStringLength(0, (ulong)GetNumberOfChars());
    }

    [Tag("getSubStringLength")]
    internal float GetSubStringLength(ulong charIndex, ulong numChars)
    {
        long numberOfChars = GetNumberOfChars();
        // An index equal to the count passes this check and returns 0 further down; only a larger
        // index reaches the throw helper.
        if (charIndex > (ulong)numberOfChars)
        {
            ThrowHelper.ThrowError1();
        }
        if (numChars == 0)
        {
            return 0f;
        }
        long charStart = (long)charIndex;
        // The comparison is done in ulong so a huge numChars cannot overflow charStart + numChars;
        // with 10 chars and start 4, numChars 100 gives charEnd 10, while numChars 3 gives 7.
        long charEnd = numChars > (ulong)(numberOfChars - charStart) ? numberOfChars : charStart + (long)numChars;
        if (charEnd > numberOfChars)
        {
            charEnd = numberOfChars;
        }
        if (charStart >= charEnd)
        {
            return 0f;
        }

        float length = 0f;
        long position = 0;
        // Only direct children are walked; position holds the character offset at which the
        // current child begins.
        foreach (Node4 child in Node4.NodeAccess.GetChildNodeList(this))
        {
            long childChars = CountChars(child);
            if (childChars == 0)
            {
                continue;
            }
            long childStart = position;
            long childEnd = position + childChars;
            // Example: for the range 4 to 7, a child covering 0 to 4 is skipped because its end
            // equals the range start.
            if ((childEnd <= charStart) || (childStart >= charEnd))
            {
                position = childEnd;
                continue;
            }

            // Each character's advance is approximated as 0.7 of the child's font size, so a 20
            // size gives 14 per character.
            float advance = GetFontSize(child) * 0.7f;
            float letterSpacing = GetLetterSpacing(child);
            float wordSpacing = GetWordSpacing(child);

            long start = Math.Max(charStart, childStart);
            // Overlap: a child covering 5 to 12 against the range 4 to 7 gives start 5 and count
            // 2.
            int count = (int)(Math.Min(charEnd, childEnd) - start);
            if (count > 0)
            {
                // One character adds just its advance; n characters add n advances plus n-1 letter
                // and n-1 word spacings, so 3 characters at size 20 give 42 plus twice each
                // spacing.
                if (count == 1)
                {
                    length += advance;
                }
                else
                {
                    length += count * advance;
                    length += (count - 1) * letterSpacing;
                    length += (count - 1) * wordSpacing;
                }
            }
            position = childEnd;
        }
        return length;
    }

    /// <summary>
    /// Only a primitive value of type 5 is used; non-elements, other types or any failure fall back
    /// to GetOwnFontSize.
    /// </summary>
    private float GetFontSize(Node4 node)
    {
        Element6 element = node as Element6;
        if (element != null)
        {
            DomDocument document = element.OwnerDocument;
            // A missing document, context or window skips the style lookup entirely.
            if (document != null && document.Context != null && document.Context.Window != null)
            {
                try
                {
                    BrowserWindow window = document.Context.Window as BrowserWindow;
                    if (window != null)
                    {
                        CssValue3 cssValue = window.Resolve(element).GetPropertyCSSValue(StringDecoder2.GetString(1580726158));
                        CssPrimitiveValue value = cssValue as CssPrimitiveValue;
                        if (value != null && value.PrimitiveType == 5)
                            return value.GetFloatValue(5);
                    }
                }
                catch
                {
                }
            }
        }

        return GetOwnFontSize();
    }

    /// <summary>
    /// Type 5 values are returned as they are; type 3 values are scaled by the node's font size, so
    /// 0.1 at size 20 gives 2; anything else gives 0.
    /// </summary>
    private float GetLetterSpacing(Node4 node)
    {
        Element6 element = node as Element6;
        if (element != null)
        {
            DomDocument document = element.OwnerDocument;
            if (document != null && document.Context != null && document.Context.Window != null)
            {
                try
                {
                    BrowserWindow window = document.Context.Window as BrowserWindow;
                    if (window != null)
                    {
                        CssValue3 cssValue = window.Resolve(element).GetPropertyCSSValue(StringDecoder2.GetString(1580724309));
                        CssPrimitiveValue value = cssValue as CssPrimitiveValue;
                        if (value != null)
                        {
                            if (value.PrimitiveType == 5)
                                return value.GetFloatValue(5);
                            if (value.PrimitiveType == 3)
                            {
                                float fontSize = GetFontSize(node);
                                return value.GetFloatValue(3) * fontSize;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// Only type 5 values are used; type 23 and every other case give 0.
    /// </summary>
    private float GetWordSpacing(Node4 node)
    {
        Element6 element = node as Element6;
        if (element != null)
        {
            DomDocument document = element.OwnerDocument;
            if (document != null && document.Context != null && document.Context.Window != null)
            {
                try
                {
                    BrowserWindow window = document.Context.Window as BrowserWindow;
                    if (window != null)
                    {
                        CssValue3 cssValue = window.Resolve(element).GetPropertyCSSValue(StringDecoder2.GetString(1580379753));
                        CssPrimitiveValue value = cssValue as CssPrimitiveValue;
                        if (value != null)
                        {
                            if (value.PrimitiveType == 5)
                                return value.GetFloatValue(5);
                            if (value.PrimitiveType == 23)
                                return 0f;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// Runs the same lookup on this element itself and ends the GetFontSize fallback chain,
    /// returning 16 when there is no window, the value is not type 5 or the lookup throws.
    /// </summary>
    private float GetOwnFontSize()
    {
        Element6 element = this;
        DomDocument document = element.OwnerDocument;
        if (document != null && document.Context != null && document.Context.Window != null)
        {
            try
            {
                BrowserWindow window = document.Context.Window as BrowserWindow;
                if (window != null)
                {
                    CssValue3 cssValue = window.Resolve(element).GetPropertyCSSValue(StringDecoder2.GetString(1580726158));
                    CssPrimitiveValue value = cssValue as CssPrimitiveValue;
                    if (value != null && value.PrimitiveType == 5)
                        return value.GetFloatValue(5);
                }
            }
            catch
            {
            }
        }

        return 16f;
    }
}
