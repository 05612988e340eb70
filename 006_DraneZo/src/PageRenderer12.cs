/*
 * Renders an external graphic as a single page node. Initialize stores the scale layout, advances
 * to the current node, and builds a text leaf inside a sized layout block that is appended to the
 * node's outer area before the layout is finished. CreateNode builds the page binding, with a
 * border and a transform that follow the graphic's reference orientation.
 */
using System;
using System.Drawing;

internal sealed class PageRenderer12 : NodeNavigator
{
    private ScaleLayout2 scaleLayout;

    protected ExternalGraphic GetTarget()
    {
        return (ExternalGraphic)Source3;
    }

    public override DocumentPageHandler GetPlan()
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1579546890) + GetType().FullName);
    }

    private IExceptionLogger ResolveLogger()
    {
        var logger = ResourceResolver4.ResolveType(GetTarget().GetSource().GetContentType());
        return logger;
    }

    private void Initialize(ImageCacheEntry entry, ScaleLayout2 layout)
    {
        scaleLayout = layout;
        // scaleLayout must be stored before BuildContent, which reads its target size and layout
        // rectangle.
        CurrentNode = Advance(false);
        BuildContent(entry.GetLeftPart());
        Release();
    }

    private void BuildContent(string text)
    {
        LayoutBlock3 block;
        TextLeaf leaf;
        ItemLayout itemLayout;
        Container3 container;
        var size = scaleLayout.GetTargetSize();

        itemLayout = new ItemLayout();
        itemLayout.SetWidth(size.Width);

        container = new Container3();

        leaf = new TextLeaf(text);
        CacheWriter.SetId(leaf, Owner.GetRecordId());
        CacheWriter.SetName(leaf, Owner.GetRecordName());
        WriteFontMap(leaf);

        block = new LayoutBlock3((LayoutBox7)leaf, Owner.GetMinOrder());
        CacheWriter.SetId(block, Owner.GetRecordId());
        CacheWriter.SetName(block, Owner.GetRecordName());

        block.SetWidth(size.Width);
        block.SetHeight(size.Height);
        block.SetBounds(scaleLayout.GetLayoutRect());
        block.SetLevel(0);

        container.AddChild(block);
        container.UpdateMetrics();

        itemLayout.MergeFrom(container);

        CurrentNode.GetLayout().GetOuterArea().Append2(itemLayout);

        CurrentNode.GetLayout().GetLayout().Finish();
    }

    public override void OnAfterMove()
    {
        if (Source3.HasRecordId())
        {
            Index.Complete(Source3.GetRecordId());
        }
        // The range ends at EndPosition and starts Length - 1 before it. With EndPosition 10 and
        // Length 3 it covers 8 to 10, and the source is registered at 8.
        Source3.GetContainingBlock().TruncateRange(EndPosition, EndPosition - Length + 1);
        Context.Register(Source3, EndPosition - Length + 1);
    }

    protected override LabelBinding2 CreateNode(int objectId, bool relative)
    {
        Margins8 margins;
        ContainerNode7 containerNode;
        Rectangle flagBorder;
        RegionShape2 region;
        string label = Source3.FormatValue(objectId);
        Point22 origin;
        AffineMatrix5 matrix;

        var artifactSize = scaleLayout.GetTargetSize();

        // At multiples of 180 the border keeps the artifact size; otherwise width and height swap.
        // For example, a 200 by 100 artifact at 90 gets a 100 by 200 border.
        if (Source3.GetReferenceOrientation() % 180 == 0)
            flagBorder = new Rectangle(0, 0, artifactSize.Width, artifactSize.Height);
        else
            flagBorder = new Rectangle(0, 0, artifactSize.Height, artifactSize.Width);

        origin = new Point22(0, 0);
        // The transform uses the same orientation and is anchored top-left on the border at origin
        // 0,0.
        matrix = AffineMatrix5.GetPageTransform(Source3.GetReferenceOrientation(), Alignment.TopLeft, flagBorder, origin);

        var binding = new LabelBinding2(flagBorder, objectId, label, relative);

        var layoutNode = binding.GetLayout();
        region = new RegionShape2();
        layoutNode.SetStyleTree(region);

        margins = new Margins8(flagBorder);
        margins.SetWidth(flagBorder.Width);
        margins.SetHeight(flagBorder.Height);
        margins.SetFlag(true);

        containerNode = new ContainerNode7(58, StringDecoder2.GetString(1579546922), margins, 1, 0);
        // The container node keeps the unswapped artifact size while the margins take the border
        // size; the transform is attached through SetOwner.
        containerNode.SetWidth(artifactSize.Width);
        containerNode.SetHeight(artifactSize.Height);
        containerNode.SetOwner(matrix);

        margins.SetElement(containerNode);
        // The same region code is given to both the container node and the region.
        region.SetRegion(58, margins);

        layoutNode.SetElementName(Context.GetElementName());
        layoutNode.CreateLayout(false);

        return binding;
    }
}
