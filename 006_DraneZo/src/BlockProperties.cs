/*
 * Reads a block-level formatting object's properties from a parse context once and then serves
 * them through getters. ReadIdentity runs the base read first and fills every field from the
 * context. The writing mode is turned into an ElementHandler so the start, end, before, after and
 * direction edges can be asked for later. A child check and OnDetaching share the mKindMatched
 * flag: the first records when a child matching MatchesPrimaryKind is seen, and the second acts
 * when none was seen.
 */
using System;

class BlockProperties : TreeNodeBase
{
    private BlockValue mGraphic;
    private int mIsFlowRestricted;
    private BlockValue mGraphicFloat;
    private BoundsTracker3 mFlowName;
    private StyleSpec mFormat;
    private LayoutValue mLanguage;
    private ResourceBrushes mRelPosition;
    private int mPositionPriority;
    private int mDisplayAlign;
    private int mTable;
    private BoundsTracker3 mFlowIPD;
    private Node6 mKeepTogether;
    private DualSurfaceState mLineHeight;
    private int mOverflow;
    private ITimingValues mReferenceOrientation;
    private ElementHandler mWritingMode;
    private int mDominantBaseline;
    private int mFillerCode;
    private int mBoxSizing;

    /// <summary>
    /// Each property is looked up by id through context.alau and converted by the accessor for its
    /// type. Some getters differ from their fields: GetTable returns mPositionPriority (FO_TABLE),
    /// GetExtraFlag returns mTable (id 257), GetRegionInfo returns mFormat, GetPageLayout returns
    /// mRelPosition and GetLayoutMaster returns mLanguage.
    /// </summary>
    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        mGraphic = context.alau(PropertyId.FO_BLOCK).__na0ba9654c4432c8d4b8ad9cf();
        mIsFlowRestricted = context.alau(PropertyId.FO_BLOCK_CONTAINER).__n89fb19598f301a1da5586b5c();
        mGraphicFloat = context.alau(PropertyId.FO_FLOAT).__na0ba9654c4432c8d4b8ad9cf();
        mFlowName = context.alau(PropertyId.FO_FLOW_ASSIGNMENT).__n142550abeb62f1113c8f424c();
        mFormat = context.albj();
        mRelPosition = context.albp();
        mPositionPriority = context.alau(PropertyId.FO_TABLE).__n89fb19598f301a1da5586b5c();
        mDisplayAlign = context.alau(PropertyId.PR_DISPLAY_ALIGN).__n89fb19598f301a1da5586b5c();
        mDominantBaseline = context.alau(PropertyId.PR_DOMINANT_BASELINE).__n89fb19598f301a1da5586b5c();
        mFlowIPD = context.alau(PropertyId.PR_INLINE_PROGRESSION_DIMENSION).__n142550abeb62f1113c8f424c();
        mKeepTogether = context.alau(PropertyId.PR_KEEP_TOGETHER).__n00b13c733a457163ef56a8df();
        mLineHeight = context.alau(PropertyId.PR_LINE_HEIGHT).__n4b9047cade24c22d216ed993();
        mOverflow = context.alau(PropertyId.PR_OVERFLOW).__n89fb19598f301a1da5586b5c();
        mTable = context.alau(257).__n89fb19598f301a1da5586b5c();
        mReferenceOrientation = context.alau(PropertyId.PR_REFERENCE_ORIENTATION).__n1b5b28726e7004ba7e36b5cc();
        // The integer writing mode is converted once through Alignment.FromValue, and the edge
        // getters read from this handler rather than from the context.
        mWritingMode = new ElementHandler(Alignment.FromValue(context.alau(PropertyId.PR_WRITING_MODE).__n89fb19598f301a1da5586b5c()));
        mFillerCode = context.alau(95).__n89fb19598f301a1da5586b5c();
        mBoxSizing = context.alau(PropertyId.PR_BOX_SIZING).__n89fb19598f301a1da5586b5c();
        mLanguage = context.albs();
    }

    /// <summary>
    /// Starts false and is set only by the child check when a child matches MatchesPrimaryKind.
    /// OnDetaching reads it.
    /// </summary>
    bool mKindMatched;

    /// <summary>
    /// Names outside the namespace tested here are ignored. Inside it, one particular name calls
    /// ajwu only once a primary child has already been seen. Any other name that fails
    /// MatchesPrimaryKind goes to ajwv. A matching name sets the flag.
    /// </summary>
    internal override void __n8743a3f54c412b827c2e3d01(IViewportInfo info, string nsUri, string name)
    {
        if (StringDecoder2.GetString(1580666737).Equals(nsUri))
        {
            if (name.Equals(StringDecoder2.GetString(1580666699)))
            {
                // If that name arrives before any primary child, nothing happens, so its position
                // relative to the primary child matters.
                if (mKindMatched)
                {
                    ajwu(info, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542051));
                }
            }
            else if (!MatchesPrimaryKind(nsUri, name))
            {
                ajwv(info, nsUri, name);
            }
            else
            {
                mKindMatched = true;
            }
        }
    }

    /// <summary>
    /// Calls ajww when no child matching MatchesPrimaryKind was seen before detaching, for example
    /// on an element with no children.
    /// </summary>
    internal override void OnDetaching()
    {
        if (!mKindMatched)
        {
            ajww(StringDecoder2.GetString(1579542067));
        }
    }

    public BlockValue GetBlockArea()
    {
        return mGraphic;
    }

    public int GetBlockContainerArea()
    {
        return mIsFlowRestricted;
    }

    public BlockValue GetFloatArea()
    {
        return mGraphicFloat;
    }

    public BoundsTracker3 GetFlowAssignment()
    {
        return mFlowName;
    }

    public int GetTable()
    {
        return mPositionPriority;
    }

    public StyleSpec GetRegionInfo()
    {
        return mFormat;
    }

    public ResourceBrushes GetPageLayout()
    {
        return mRelPosition;
    }

    public int GetDisplayAlign()
    {
        return mDisplayAlign;
    }

    public LayoutValue GetLayoutMaster()
    {
        return mLanguage;
    }

    public int GetExtraFlag()
    {
        return mTable;
    }

    public int GetBoxSizing()
    {
        return mBoxSizing;
    }

    public int GetDominantBaseline()
    {
        return mDominantBaseline;
    }

    public int GetFillerCode()
    {
        return mFillerCode;
    }

    public Node6 GetKeepTogether()
    {
        return mKeepTogether;
    }

    public BoundsTracker3 GetInlineProgressionDimension()
    {
        return mFlowIPD;
    }

    public DualSurfaceState GetLineHeight()
    {
        return mLineHeight;
    }

    public int GetOverflow()
    {
        return mOverflow;
    }

    /// <summary>
    /// Only the slot of the stored reference-orientation value is exposed, not the value itself.
    /// </summary>
    public int GetReferenceOrientation()
    {
        return mReferenceOrientation.GetSlot();
    }

    /// <summary>
    /// The edge getters all delegate to the ElementHandler built from the writing mode in
    /// ReadIdentity, so they are meaningful only after ReadIdentity has run.
    /// </summary>
    public ObjectKind4 GetStartEdge()
    {
        return mWritingMode.GetLeft();
    }

    public ObjectKind4 GetEndEdge()
    {
        return mWritingMode.__n35bd8ee7861ebeeda550bc4c();
    }

    public ObjectKind4 GetBeforeEdge()
    {
        return mWritingMode.GetTop();
    }

    public ObjectKind4 GetAfterEdge()
    {
        return mWritingMode.GetBottom();
    }

    public ObjectKind4 GetDirectionEdge()
    {
        return mWritingMode.GetBorder();
    }

    public Alignment GetWritingModeValue()
    {
        return mWritingMode.GetStyle();
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1579517364);
    }

    /// <summary>
    /// Fixed type code for this node kind.
    /// </summary>
    public override int GetNodeType()
    {
        return 36;
    }

    /// <summary>
    /// Returns false for any value passed in.
    /// </summary>
    public override bool __n71a2ff229220ba17ca8fff63(int value)
    {
        return false;
    }
}
