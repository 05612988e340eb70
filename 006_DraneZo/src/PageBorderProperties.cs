/// <summary>
/// Holds a page's four side borders plus z-order, display and offset settings, and exposes them as
/// a style catalog. ApplyBorderSprm fills the side borders from sprm items. GetSheets reports the
/// three enum settings as named values, and GetRules reports the four borders as named child nodes.
/// </summary>
internal sealed class PageBorderProperties : IStyleCatalog
{
    private BorderProperty topBorder;
    private BorderProperty leftBorder;
    private BorderProperty bottomBorder;
    private BorderProperty rightBorder;
    /// <summary>
    /// NullValue is the unset marker in each enum, and all three settings start with it.
    /// </summary>
    private PageBorderProperties.WpageBorderZOrderValue zOrder = PageBorderProperties.WpageBorderZOrderValue.NullValue;
    private PageBorderProperties.WpageBorderDisplayValue display = PageBorderProperties.WpageBorderDisplayValue.NullValue;
    private PageBorderProperties.WpageBorderOffsetValue offset = PageBorderProperties.WpageBorderOffsetValue.NullValue;

    public PageBorderProperties()
    {
    }

    /// <summary>
    /// Each side's getter and setter read or replace the stored BorderProperty with no checks, so
    /// null is accepted and stored.
    /// </summary>
    public BorderProperty TopBorder()
    {
        return topBorder;
    }

    public void TopBorder(BorderProperty a)
    {
        topBorder = a;
    }

    public BorderProperty LeftBorder()
    {
        return leftBorder;
    }

    public void LeftBorder(BorderProperty a)
    {
        leftBorder = a;
    }

    public BorderProperty BottomBorder()
    {
        return bottomBorder;
    }

    public void BottomBorder(BorderProperty a)
    {
        bottomBorder = a;
    }

    public BorderProperty RightBorder()
    {
        return rightBorder;
    }

    public void RightBorder(BorderProperty a)
    {
        rightBorder = a;
    }

    public PageBorderProperties.WpageBorderOffsetValue Offset()
    {
        return offset;
    }

    public void Offset(PageBorderProperties.WpageBorderOffsetValue a)
    {
        offset = a;
    }

    /// <summary>
    /// Builds a border from the item when its sprm code names a side. Both codes for a side fill
    /// the same field, so a later item for that side replaces an earlier one. Any other code
    /// returns false and leaves every field unchanged.
    /// </summary>
    internal bool ApplyBorderSprm(BlockItem item)
    {
        bool handled = true;
        SprmCode code = (SprmCode)item.cidc().ezvn();
        switch (code)
        {
            case SprmCode.sprmSBrcTop80:
            case SprmCode.sprmSBrcTop:
                topBorder = new BorderProperty(item);
                break;
            case SprmCode.sprmSBrcLeft80:
            case SprmCode.sprmSBrcLeft:
                leftBorder = new BorderProperty(item);
                break;
            case SprmCode.sprmSBrcBottom80:
            case SprmCode.sprmSBrcBottom:
                bottomBorder = new BorderProperty(item);
                break;
            case SprmCode.sprmSBrcRight80:
            case SprmCode.sprmSBrcRight:
                rightBorder = new BorderProperty(item);
                break;
            default:
                handled = false;
                break;
        }

        return handled;
    }

    public NameValuePair2[] GetSheets()
    {
        System.Collections.Generic.List<NameValuePair2> a = new System.Collections.Generic.List<NameValuePair2>();
        // Entries always come in the order z-order, display, offset, each under its own table key,
        // and unset values are reported as NullValue.
        a.Add(NameValuePair2.fbvt<PageBorderProperties.WpageBorderZOrderValue>(StringTable5.Lookup(-844724320), zOrder));
        a.Add(NameValuePair2.fbvt<PageBorderProperties.WpageBorderDisplayValue>(StringTable5.Lookup(-844736966), display));
        a.Add(NameValuePair2.fbvt<PageBorderProperties.WpageBorderOffsetValue>(StringTable5.Lookup(-844724301), offset));
        return a.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        System.Collections.Generic.List<ChildNode2> a = new System.Collections.Generic.List<ChildNode2>();
        // Sides always come in the order top, left, bottom, right; a side that was never set is
        // passed on as null.
        a.Add(new ChildNode2(StringTable5.Lookup(-844748791), (IStyleCatalog)topBorder));
        a.Add(new ChildNode2(StringTable5.Lookup(-844736838), (IStyleCatalog)leftBorder));
        a.Add(new ChildNode2(StringTable5.Lookup(-844726677), (IStyleCatalog)bottomBorder));
        a.Add(new ChildNode2(StringTable5.Lookup(-844726658), (IStyleCatalog)rightBorder));
        return a.ToArray();
    }

    internal void EnsureNonEmptyName(ContentWriter a, DocumentContext3 b, string c)
    {
        if (c == null || c.Length == 0)
        {
            c = StringTable5.Lookup(-844726206);
        }
    }

    /// <summary>
    /// Each Description attribute gives the text of its value, and NullValue stands for a setting
    /// that was not given.
    /// </summary>
    internal enum WpageBorderDisplayValue : int
    {
        [System.ComponentModel.Description("allPages")]
        AllPages = 0,
        [System.ComponentModel.Description("firstPage")]
        FirstPage = 1,
        [System.ComponentModel.Description("notFirstPage")]
        NotFirstPage = 2,
        [System.ComponentModel.Description("null value")]
        NullValue = 3,
    }

    internal enum WpageBorderOffsetValue : int
    {
        [System.ComponentModel.Description("page")]
        Page = 0,
        [System.ComponentModel.Description("text")]
        Text = 1,
        [System.ComponentModel.Description("null value")]
        NullValue = 2,
    }

    internal enum WpageBorderZOrderValue : int
    {
        [System.ComponentModel.Description("front")]
        Front = 0,
        [System.ComponentModel.Description("back")]
        Back = 1,
        [System.ComponentModel.Description("null value")]
        NullValue = 2,
    }
}
