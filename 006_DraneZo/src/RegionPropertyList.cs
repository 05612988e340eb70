/*
 * Represents a container element that copies its formatting properties out of a ChainedScope once,
 * in __n19edaee0f04be08430b5e527, and then serves them through plain getters. Most of those
 * getters return the cached fields unchanged. Writing mode and unicode-bidi are kept together in
 * one WritingModeBidiPair that answers the edge getters. RegisterSelf and FinishElement report
 * this element to the object returned by __nbb918e2ebcfd71d98d6247f4, and HandleAttribute can set
 * a flag that FinishElement checks before finishing.
 */
using System;

internal class RegionPropertyList : ElementBase4, ILayoutProperties, IBoxModel
{
    /// <summary>
    /// Protected so subclasses can read the block context; HandleAttribute relies on it being
    /// filled before it runs.
    /// </summary>
    protected BlockContextInfo ContextInfo;
    private SymbolStyle fontSource;
    private LineBoxInfo lineBox;
    protected OutlineTree PageRecord;
    private Measure2 flowAssignment;
    private int regionBody;
    private int regionEnd;
    private int displayAlign;
    private Measure2 inlineProgression;
    private CompositeNode keepTogether;
    private CompositeNode keepWithNext;
    private CompositeNode keepWithPrevious;
    private int overflow;
    private INumericValue2 referenceOrientation;
    private int span;
    private int disableColumnBalancing;
    private WritingModeBidiPair writingModeBidi;
    private INumericValue2 sizeConstraint;
    private int stackDirection;
    private ChildList childList;
    private bool hasBreakBefore;
    private bool hasBreakAfter;
    private INumericValue2 floatArea;
    private int zIndex;
    private int boxSizing;
    private int nestingLevel;
    private int pageOffset;
    private ContentSinkType contentSink;
    private ResultSinkType resultSink;
    /// <summary>
    /// Set only by HandleAttribute when bnrz accepts the attribute; while it is false,
    /// FinishElement calls bpco.
    /// </summary>
    private bool extensionHandled;

    public int NestingLevel()
    {
        return nestingLevel;
    }

    public void SetNestingLevel(int a)
    {
        nestingLevel = a;
    }

    public ContentSinkType ContentSink()
    {
        return contentSink;
    }

    public ResultSinkType ResultSink()
    {
        return resultSink;
    }

    /// <summary>
    /// Calls the base first, then reads every property once; before this runs, the fields hold
    /// their defaults of null, 0 or false, and the getters return those.
    /// </summary>
    public override void __n19edaee0f04be08430b5e527(ChainedScope a)
    {
        base.__n19edaee0f04be08430b5e527(a);
        ContextInfo = a.GetCnz();
        fontSource = a.GetIcw();
        lineBox = a.GetYyg();
        PageRecord = a.GetJat();
        flowAssignment = a.Lookup(PropertyId.FO_FLOW_ASSIGNMENT).__n0e76c20a2beee54025997d8e();
        regionBody = a.Lookup(PropertyId.FO_REGION_BODY).__n840e4bc5f268a8b62d3903bc();
        regionEnd = a.Lookup(PropertyId.FO_REGION_END).__n840e4bc5f268a8b62d3903bc();
        childList = a.GetUe();
        displayAlign = a.Lookup(PropertyId.PR_DISPLAY_ALIGN).__n840e4bc5f268a8b62d3903bc();
        inlineProgression = a.Lookup(PropertyId.PR_INLINE_PROGRESSION_DIMENSION).__n0e76c20a2beee54025997d8e();
        keepTogether = a.Lookup(PropertyId.PR_KEEP_TOGETHER).__n22b1cde93a2d638d9b0092a3();
        keepWithNext = a.Lookup(PropertyId.PR_KEEP_WITH_NEXT).__n22b1cde93a2d638d9b0092a3();
        keepWithPrevious = a.Lookup(PropertyId.PR_KEEP_WITH_PREVIOUS).__n22b1cde93a2d638d9b0092a3();
        overflow = a.Lookup(PropertyId.PR_OVERFLOW).__n840e4bc5f268a8b62d3903bc();
        referenceOrientation = a.Lookup(PropertyId.PR_REFERENCE_ORIENTATION).__n25955c97828bb95f33ae177a();
        span = a.Lookup(PropertyId.PR_SPAN).__n840e4bc5f268a8b62d3903bc();
        // The writing mode code becomes an EdgeKind and the unicode-bidi code goes through
        // UnicodeBidiConverter.fbed; GetTop through GetFonts all delegate to this pair.
        writingModeBidi = new WritingModeBidiPair(EdgeKind.FromCode(a.Lookup(PropertyId.PR_WRITING_MODE).__n840e4bc5f268a8b62d3903bc()), UnicodeBidiConverter.fbed(a.Lookup(PropertyId.PR_UNICODE_BIDI).__n840e4bc5f268a8b62d3903bc()));
        disableColumnBalancing = a.Lookup(PropertyId.PR_X_DISABLE_COLUMN_BALANCING).__n840e4bc5f268a8b62d3903bc();
        sizeConstraint = a.Lookup(269).__n25955c97828bb95f33ae177a();
        stackDirection = a.Lookup(257).__n840e4bc5f268a8b62d3903bc();
        // True only when the looked-up code is exactly 149, and any other code gives false;
        // hasBreakAfter below uses the same test.
        hasBreakBefore = a.Lookup(298).__n840e4bc5f268a8b62d3903bc() == 149;
        nestingLevel = a.Lookup(95).__n840e4bc5f268a8b62d3903bc();
        pageOffset = a.Lookup(70).__n840e4bc5f268a8b62d3903bc();
        hasBreakAfter = a.Lookup(302).__n840e4bc5f268a8b62d3903bc() == 149;
        floatArea = a.Lookup(103).__n25955c97828bb95f33ae177a();
        zIndex = a.Lookup(245).__n840e4bc5f268a8b62d3903bc();
        boxSizing = a.Lookup(PropertyId.PR_BOX_SIZING).__n840e4bc5f268a8b62d3903bc();
        contentSink = a.GetKgh();
        resultSink = a.GetXyu();
    }

    public override Context ResolveRootArea()
    {
        // When bpca is an EndTagToken, this element is its own root area; otherwise the question
        // is passed to bpca, which may pass it on in turn.
        if (bpca is EndTagToken)
        {
            return this;
        }

        return bpca.ResolveRootArea();
    }

    internal override void RegisterSelf()
    {
        base.RegisterSelf();
        // After the base registration, registers with the same object that FinishElement later
        // reports to.
        __nbb918e2ebcfd71d98d6247f4().__n1bdab00e2735dac0e3dd9136(this);
    }

    public int BoxSizing()
    {
        return boxSizing;
    }

    internal override void HandleAttribute(IRange a, string b, string c)
    {
        // Only one exact name and value pair, both taken from StringTable5, is acted on; every
        // other attribute is ignored here.
        if (StringTable5.Lookup(-844714396).Equals(b) && StringTable5.Lookup(-844714582).Equals(c))
        {
            // For the three awmg codes 1, 51 and 215, the attribute is handed to bpck() with bpcc
            // and extensionHandled stays false. Otherwise bpcn is called when bnrz rejects the
            // attribute, and the flag is set when bnrz accepts it.
            if (ContextInfo.awmg == 1 || ContextInfo.awmg == 51 || ContextInfo.awmg == 215)
            {
                bpck().__nb2f2f97de703590cc7ac23a2(this, bpcc);
            }
            else if (!bnrz(StringTable5.Lookup(-844714396), c))
            {
                bpcn(a, StringTable5.Lookup(-844714396), c);
            }
            else
            {
                extensionHandled = true;
            }
        }
    }

    internal override void FinishElement()
    {
        // Runs bpco only if no accepted attribute set extensionHandled; the report to
        // __nbb918e2ebcfd71d98d6247f4 follows in every case.
        if (!extensionHandled)
        {
            bpco(StringTable5.Lookup(-843834162));
        }

        __nbb918e2ebcfd71d98d6247f4().__n144f8e9399ff930062955b9c(this);
    }

    public override bool IsContainer()
    {
        return true;
    }

    public BlockContextInfo BlockContext()
    {
        return ContextInfo;
    }

    public OutlineTree GetPageRecord()
    {
        return PageRecord;
    }

    public SymbolStyle GetFontSource()
    {
        return fontSource;
    }

    public LineBoxInfo GetLineBox()
    {
        return lineBox;
    }

    public int ZIndex()
    {
        return zIndex;
    }

    public INumericValue2 FloatArea()
    {
        return floatArea;
    }

    public Measure2 FlowAssignment()
    {
        return flowAssignment;
    }

    public int DisplayAlign()
    {
        return displayAlign;
    }

    /// <summary>
    /// Returns the value read for FO_REGION_BODY; GetSecondProperty returns the one read for
    /// FO_REGION_END.
    /// </summary>
    public int GetFirstProperty()
    {
        return regionBody;
    }

    public int GetSecondProperty()
    {
        return regionEnd;
    }

    public CompositeNode KeepWithNext()
    {
        return keepWithNext;
    }

    public CompositeNode KeepWithPrevious()
    {
        return keepWithPrevious;
    }

    public CompositeNode KeepTogether()
    {
        return keepTogether;
    }

    public Measure2 InlineProgression()
    {
        return inlineProgression;
    }

    public int Overflow()
    {
        return overflow;
    }

    public int ReferenceOrientationValue()
    {
        // Unlike the other getters, this one dereferences a field, so calling it before the scope
        // is read throws NullReferenceException.
        return referenceOrientation.Offset();
    }

    public int Span()
    {
        return span;
    }

    public int DisableColumnBalancing()
    {
        return disableColumnBalancing;
    }

    public ContentKind4 GetTop()
    {
        return writingModeBidi.GetTop();
    }

    public ContentKind4 GetRight()
    {
        return writingModeBidi.GetRight();
    }

    public UnicodeBidiConverter GetSize()
    {
        return writingModeBidi.GetSize();
    }

    public ContentKind4 GetBottom()
    {
        return writingModeBidi.GetBottom();
    }

    public ContentKind4 GetLeft()
    {
        return writingModeBidi.GetLeft();
    }

    public ContentKind4 GetOrigin()
    {
        return writingModeBidi.GetOrigin();
    }

    public EdgeKind GetFonts()
    {
        return writingModeBidi.GetFonts();
    }

    public override string GetElementName()
    {
        return StringTable5.Lookup(-844724904);
    }

    public override int GetNodeKind()
    {
        return 4;
    }

    public INumericValue2 SizeConstraint()
    {
        return sizeConstraint;
    }

    public int StackDirection()
    {
        return stackDirection;
    }

    public int PageOffset()
    {
        return pageOffset;
    }

    public void SetPageOffset(int a)
    {
        // Replaces the value read from the scope; if __n19edaee0f04be08430b5e527 runs again, it
        // overwrites this value.
        pageOffset = a;
    }

    public bool HasBreakBefore()
    {
        return hasBreakBefore;
    }

    public bool HasBreakAfter()
    {
        return hasBreakAfter;
    }

    public EdgeBox GetChildNode()
    {
        // Returns null both when there is no child list and when ahkd() reports true; only
        // otherwise is ahke() asked for the node.
        if (childList != null)
        {
            if (!childList.ahkd())
            {
                return childList.ahke();
            }

            return null;
        }

        return null;
    }
}
