[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("SVGTextContentElement")]
[Config((ElementFlags)3)]
internal partial class SvgTextContentElement : HintNode
{
    private AttributeNode _textLength;
    private dvg _lengthAdjust;

    /// <summary>
    /// Created on first read, bound to this element and then reused, so every read goes through the
    /// same AttributeNode.
    /// </summary>
    [DomName("textLength")]
    public AttributeValue TextLength
    {
        get
        {
            bool flag = _textLength == null;
            if (flag)
            {
                _textLength = new AttributeNode((ElementNode3)this, StringTable2.GetString2(2121967570));
            }
            return _textLength.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    /// <summary>
    /// Lazily builds a single dvg for this element, in the same way as TextLength.
    /// </summary>
    [DomName("lengthAdjust")]
    public lmv LengthAdjust
    {
        get
        {
            bool flag = _lengthAdjust == null;
            if (flag)
            {
                _lengthAdjust = new dvg(this);
            }
            return _lengthAdjust.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    [DomName("getNumberOfChars")]
    public long GetNumberOfChars()
    {
        return CountChars(this);
    }

    /// <summary>
    /// Counts recursively. A node of type 1 that passes devc() sums its children, and a type 3 text
    /// node contributes its Data length in UTF-16 units. Anything else, including an element that
    /// fails devc(), contributes 0. An element holding "ab" with a child element holding "cde"
    /// counts 5 if both pass devc(). GetNumberOfChars starts from this element, so it returns 0
    /// when this element fails devc().
    /// </summary>
    private long CountChars(SourceItem r)
    {
        bool flag = r.NodeType == 1;
        long result;
        if (flag)
        {
            ElementNode3 owner = (object)r as ElementNode3;
            bool flag2 = owner != null && owner.devc();
            if (flag2)
            {
                long num = 0L;
                foreach (SourceItem child in SourceItem.klo.cwxp(r))
                {
                    num += CountChars(child);
                }
                return num;
            }
        }
        else
        {
            bool flag3 = r.NodeType == 3;
            if (flag3)
            {
                return ((TextNode3)(object)r).Data.Length;
            }
        }
        result = 0L;
        return result;
    }

    /// <summary>
    /// Measures the substring that starts at index 0 and spans the whole character count.
    /// </summary>
    [DomName("getComputedTextLength")]
    public float GetComputedTextLength()
    {
        float result = 0f;
        long index = 0L;
        long count = GetNumberOfChars();
        result = GetSubStringLength((ulong)index, (ulong)count);
        return result;
    }
}
