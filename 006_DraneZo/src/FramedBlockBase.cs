/*
 * Builds the positioned layout block for a framed element and feeds it into the base collection
 * pass. Collect turns the render depth into a page number. BuildBlock then measures that page,
 * shifts the helper's layout rectangle by values read from the object returned by the owner's
 * ghez, and wraps a container supplied by the subclass in a LayoutBlock3. That block is stored as
 * payload before the base class collects.
 */
using System.Collections.Generic;

abstract class FramedBlockBase : LayoutBase3
{
    private LayoutBlock3 BuildBlock(int aDocumentPage)
    {
        FilterElementBase doc = (FilterElementBase)Owner;
        LayoutBox7 txtfrgs;
        int cropShiftX;
        int cropShiftY;
        global::System.Drawing.Size newSize;
        global::System.Drawing.Size newMatrixSize;
        int rotation;
        var pageSize = new global::System.Drawing.Size(doc.GetXOffset(aDocumentPage), doc.GetYOffset(aDocumentPage));
        rotation = doc.GetMinOrder();
        var helper = new ScaleLayout2(doc, this, pageSize);
        global::System.Drawing.RectangleF finalRect = helper.GetLayoutRect();
        var summaryText = doc.ghez();
        SetObserver(summaryText);
        // The vertical shift is the sum of the sized and kind values at index 0.
        cropShiftY = summaryText.GetSizedValue(0, false, (Argument2)this);
        cropShiftY += summaryText.GetKindValue(0, false);
        finalRect.Y += cropShiftY;
        // A rotation of -1 or any even value takes its horizontal shift from index 2. Odd
        // rotations use index 3, so rotation 1 adds GetSizedValue(3) plus GetKindValue(3).
        if ((rotation == -1) || ((rotation & 1) == 0))
        {
            cropShiftX = summaryText.GetSizedValue(2, false, (Argument2)this);
            cropShiftX += summaryText.GetKindValue(2, false);
            finalRect.X += cropShiftX;
        } else {
            var cropShiftX2 = summaryText.GetSizedValue(3, false, (Argument2)this);
            cropShiftX2 += summaryText.GetKindValue(3, false);
            finalRect.X += cropShiftX2;
        }    
        // CreateContainer comes from the subclass, and the container gets the same two cache
        // fields as the wrapping block below.
        txtfrgs = CreateContainer();
        CacheWriter.fhtu(txtfrgs, doc.__n4f2bc02c655fedff825c84d9());
        CacheWriter.fhtv(txtfrgs, doc.GetRecordName());
        WriteFontMap(txtfrgs);
        var ret = new LayoutBlock3(txtfrgs, rotation);
        CacheWriter.fhtt(ret, doc.GetResult());
        CacheWriter.fhtv(ret, doc.GetRecordName());
        CacheWriter.fhtu(ret, doc.__n4f2bc02c655fedff825c84d9());
        newSize = helper.GetTargetSize();
        ret.SetWidth(newSize.Width);
        newMatrixSize = helper.GetTargetSize();
        ret.SetHeight(newMatrixSize.Height);
        ret.SetBounds(finalRect);
        ret.SetIsVisible(helper.GetIsScaled());
        ret.SetLevel(0);
        CacheWriter.fhte((LayoutBox7)ret, summaryText, false, false, false, false, (Argument2)this);
        CacheWriter.fhti((LayoutBox7)ret, summaryText, false, false, false, false, (Argument2)this);
        CacheWriter.fhtl((LayoutBox7)ret, summaryText, (Argument2)this);
        return ret;
    }

    public override global::System.Collections.Generic.List<IGraphicsState2> Collect(RenderOptions6 options, int index)
    {
        // Depth is divided by 1000 with integer division, so a depth of 2500 builds the block for
        // page 2. The payload must be set before base.Collect so the base pass sees this block.
        var absorberDTO = BuildBlock(options.GetDepth() / 1000);
        SetPayload(absorberDTO);
        global::System.Collections.Generic.List<IGraphicsState2> list = base.Collect(options, index);
        ((NodeStack)list[0]).Add(new Segment(0, 0, 0, new NestedNode(this, null), false));
        return list;
    }

    protected override Breakpoint ResolveDescriptor(RenderOptions6 context)
    {
        FilterElementBase element = (FilterElementBase)Owner;
        return new Breakpoint(__nb628b753315a74a64dabc464(context).ComputeTotalHeight(), element.ghfb(), element.ghfc(), element.ghfd(), element.ghfe(), context.GetBreakpoint());
    }
    /// <summary>
    /// Type 7 returns the node's X offset, 8 its Y offset and 12 the helper's height. Every other
    /// type goes to the base.
    /// </summary>
    public override int GetAttributeValue(int aAbsorberType, TreeNodeBase node)
    {
        if (aAbsorberType != 7)
        {
            if (aAbsorberType != 8)
            {
                if (aAbsorberType == 12)
                {
                    return __nb628b753315a74a64dabc464(null).GetHeight();
                }
            }
            else
            {
                return ((FilterElementBase)node).GetYOffset();
            }
        }
        else
        {
            return ((FilterElementBase)node).GetXOffset();
        }
        return base.GetAttributeValue(aAbsorberType, node);
    }
    protected abstract LayoutBox7 CreateContainer();
}
