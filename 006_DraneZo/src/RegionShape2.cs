internal sealed partial class RegionShape2 : MetadataCollection {
    private Margins8 before;
    private Margins8 start;
    private Margins8 body;
    private Margins8 end;
    private Margins8 after;
    /// <summary>
    /// Stored and returned only through SetRegionMap and GetRegionMap.
    /// </summary>
    private System.Collections.Generic.IDictionary<int, int> regionMap;
    private bool hasContent;
    /// <summary>
    /// Builds one margin box per table entry: computes a content area, derives a page transform
    /// from it, then for each element creates margins, wraps them in content, applies border and
    /// padding, sizes the content and stores the margins by the element's kind.
    /// </summary>
    public RegionShape2(GlyphTable2 table) {
        DocumentMetadata metadata;
        Margins8 margins;
        ContentGroup2 content;
        // The width comes from the secondary font's slot and the height from the primary font's
        // slot.
        Point22 size = new Point22(((ITimingValues)table.GetSecondaryFont()).GetSlot(), ((ITimingValues)table.GetPrimaryFont()).GetSlot());
        metadata = table.GetOwner();
        ChainLink2 widthBase = new ChainLink2(null, 5, size.X);
        ChainLink2 heightBase = new ChainLink2(null, 5, size.Y);
        Point22 origin;
        AffineMatrix5 transform;
        // The area starts at the Author and Title values; its width is size.X minus Author and
        // Subject, and its height is size.Y minus Title and Subtitle. Size.X 600 with Author 40
        // and Subject 60 gives x 40 and width 500.
        System.Drawing.RectangleF area = new System.Drawing.RectangleF((float)((ITimingValues)metadata.Author).GetSlot((Argument2)widthBase), (float)((ITimingValues)metadata.Title).GetSlot((Argument2)heightBase), (float)(size.X - ((ITimingValues)metadata.Author).GetSlot((Argument2)widthBase) - ((ITimingValues)metadata.Subject).GetSlot((Argument2)widthBase)), (float)(size.Y - ((ITimingValues)metadata.Title).GetSlot((Argument2)heightBase) - ((ITimingValues)metadata.Subtitle).GetSlot((Argument2)heightBase)));
        origin = new Point22(0, 0);
        transform = AffineMatrix5.GetPageTransform(table.GetAngle(), table.GetMetrics(), area, origin);
        foreach (ShapeElement element in table.GetEntries2().Values) {
            margins = CreateMargins(element, origin, transform);
            // Elements with type code 58 must be TableLayout2, or the cast throws; their
            // ContainerNode7 content is what IsEmpty later casts the body element back to.
            if (element.GetTypeCode() == 58) {
                content = new ContainerNode7((TableLayout2)(object)element, margins);
            } else {
                content = new ContentGroup2(element, margins);
            }
            CacheWriter.ApplyBorderProperties((LayoutBox7)content, element.GetPageInfo(), false, false, false, false, (Argument2)null);
            CacheWriter.ApplyPaddingProperties((LayoutBox7)content, element.GetPageInfo(), false, false, false, false, (Argument2)null);
            SetupContent(content, element, margins.GetBounds8());
            margins.SetElement(content);
            // A later element with the same kind replaces the earlier margins.
            SetRegion(element.GetTypeCode(), margins);
        }
    }
    public void MarkHasContent() {
        hasContent = true;
    }
    /// <summary>
    /// The box is positioned by the transformed bounds, but its width and height come from the
    /// untransformed bounds, truncated to int, so 120.9 becomes 120.
    /// </summary>
    private static Margins8 CreateMargins(ShapeElement element, Point22 origin, AffineMatrix5 transform) {
        System.Drawing.RectangleF bounds = element.MeasureBounds(origin);
        System.Drawing.RectangleF transformed = transform.TransformRectangle(bounds);
        Margins8 margins = new Margins8(transformed);
        margins.SetHeight((int)bounds.Height);
        margins.SetWidth((int)bounds.Width);
        CacheWriter.ApplyBackgroundProperties((LayoutBox7)margins, element.GetPageInfo(), (Argument2)null);
        margins.SetFlag(element.GetHeight() == 57 || element.GetHeight() == 42);
        return margins;
    }
    /// <summary>
    /// The content size is extent's X and Y after GetPageTransform, minus the start and end spacing
    /// for width and the outer and secondary spacing for height.
    /// </summary>
    private static void SetupContent(ContentGroup2 content, ShapeElement element, System.Drawing.RectangleF bounds) {
        Point22 extent = new Point22(0, 0);
        content.SetOwner(AffineMatrix5.GetPageTransform(element.GetImageRef(), element.GetSize(), bounds, extent));
        content.SetWidth(extent.X - content.GetStartSpacing() - content.GetEndSpacing());
        content.SetHeight(extent.Y - content.GetOuterSpacing() - content.GetSecondarySpacing());
    }
    /// <summary>
    /// A kind not listed here is ignored. A stored margin can be found again only if these integers
    /// equal the PropertyId values GetRegion switches on.
    /// </summary>
    public void SetRegion(int kind, Margins8 margins) {
        if (kind == 57) {
            before = margins;
            return;
        }
        if (kind == 61) {
            start = margins;
            return;
        }
        if (kind == 58) {
            body = margins;
            return;
        }
        if (kind == 59) {
            end = margins;
            return;
        }
        if (kind == 56) {
            after = margins;
        }
    }
    /// <summary>
    /// An unknown kind throws ArgumentException; a known kind that was never set returns null.
    /// </summary>
    public Margins8 GetRegion(int kind) {
        switch ((PropertyId)kind) {
        case PropertyId.FO_REGION_BEFORE:
            return before;
        case PropertyId.FO_REGION_START:
            return start;
        case PropertyId.FO_REGION_BODY:
            return body;
        case PropertyId.FO_REGION_END:
            return end;
        case PropertyId.FO_REGION_AFTER:
            return after;
        default:
            throw new System.ArgumentException(StringDecoder2.GetString(1579569148) + kind.ToString());
        }
    }
    /// <summary>
    /// MarkHasContent overrides everything; otherwise a missing body counts as empty, and a present
    /// body defers to its element, which must be a ContainerNode7 as the constructor builds it.
    /// </summary>
    public bool IsEmpty() {
        if (hasContent) {
            return false;
        }
        if (body == null) {
            return true;
        }
        return ((ContainerNode7)(object)body.GetElement()).IsEmpty();
    }
    /// <summary>
    /// Base data is copied into a fresh instance, then each region that is present is replaced with
    /// its own ReadValue result; absent regions are left as the new instance has them.
    /// </summary>
    public object Clone() {
        RegionShape2 copy = (RegionShape2)base.CopyInto(new RegionShape2());
        if (before != null) {
            copy.before = (Margins8)before.ReadValue();
        }
        if (start != null) {
            copy.start = (Margins8)start.ReadValue();
        }
        if (body != null) {
            copy.body = (Margins8)body.ReadValue();
        }
        if (end != null) {
            copy.end = (Margins8)end.ReadValue();
        }
        if (after != null) {
            copy.after = (Margins8)after.ReadValue();
        }
        return copy;
    }
    public void SetRegionMap(System.Collections.Generic.IDictionary<int, int> map) {
        regionMap = map;
    }
    public System.Collections.Generic.IDictionary<int, int> GetRegionMap() {
        return regionMap;
    }
    /// <summary>
    /// Regions render in the fixed order before, start, body, end, after, and any region that is
    /// null is skipped.
    /// </summary>
    public void Render(ILayoutSource source) {
        if (before != null) {
            before.OnRender(source);
        }
        if (start != null) {
            start.OnRender(source);
        }
        if (body != null) {
            body.OnRender(source);
        }
        if (end != null) {
            end.OnRender(source);
        }
        if (after != null) {
            after.OnRender(source);
        }
    }
}
