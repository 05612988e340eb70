/*
 * Gives an SVG text content element its script-facing members: lazily created textLength and
 * lengthAdjust wrappers, a character count over the subtree, and a computed text length measured
 * from character 0 over all characters.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[DomInterface]
[JsName("SVGTextContentElement")]
[ComInterfaceKind(VersionLevel.Level3)]
internal partial class TextContentElement : Element5
{
    private mgd textLength;
    private kwg lengthAdjust;
    [JsName("textLength")]
    public SvgLength TextLength
    {
        get
        {
            // Created on first read and kept, so later reads reuse the same mgd bound to this
            // element.
            if (this.textLength == null)
            {
                this.textLength = new mgd((Element3)this, ResourceStrings.gjzz(1336550094));
            }
            return this.textLength.__n8cd5c92a411a633a95e862a8();
        }
    }
    [JsName("lengthAdjust")]
    public aavv LengthAdjust
    {
        get
        {
            if (this.lengthAdjust == null)
            {
                this.lengthAdjust = new kwg(this);
            }
            return this.lengthAdjust.__n8cd5c92a411a633a95e862a8();
        }
    }
    [JsName("getNumberOfChars")]
    public long GetNumberOfChars()
    {
        long count = this.CountChars(this);
        return count;
    }
    private long CountChars(FontOptions node)
    {
        ushort nodeType = node.NodeType;
        // Type 1 nodes sum their children recursively but count 0 unless they are Element3 and
        // gslh() holds; type 3 nodes add Data.Length in UTF-16 units; e.g. text "ab" beside a
        // child element holding "cde" gives 5.
        if (nodeType == 1)
        {
            Element3 element = (object)node as Element3;
            if (element == null || !element.gslh())
            {
                return 0L;
            }
            long count = 0L;
            foreach (FontOptions child in FontOptions.hwq.cask(node))
            {
                count += this.CountChars(child);
            }
            return count;
        }
        if (nodeType == 3)
        {
            return ((TextNode)(object)node).Data.Length;
        }
        return 0L;
    }
    [JsName("getComputedTextLength")]
    public float GetComputedTextLength()
    {
        ulong start = 0UL;
        float length = this.GetSubStringLength(start, (ulong)this.GetNumberOfChars());
        return length;
    }
}
