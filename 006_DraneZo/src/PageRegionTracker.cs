#region Using directives

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

#endregion

/// <summary>
/// Tracks pages and the regions of page number items.
/// </summary>
internal sealed class PageRegionTracker : NodeVisitor8
{
    #region Fields

    /// <summary>
    /// The current page number.
    /// </summary>
    private int currentPage;

    /// <summary>
    /// Collection of pages and associated positions.
    /// </summary>
    private IDictionary<int, List<RectangleF>> regionsByPage = new Dictionary<int, List<RectangleF>>();

    /// <summary>
    /// Collection of page numbers and associated positions map.
    /// </summary>
    private IDictionary<int, IDictionary<ElementKey, RectangleF>> itemRegions = new Dictionary<int, IDictionary<ElementKey, RectangleF>>();

    /// <summary>
    /// The accumulating matrix.
    /// </summary>
    private TransformMatrix4 matrix = new TransformMatrix4();

    /// <summary>
    /// The accumulating matrix history.
    /// </summary>
    private readonly Stack<TransformMatrix4> matrixHistory = new Stack<TransformMatrix4>();
    #endregion

    #region Properties

    /// <summary>
    /// Returns pages and associated positions.
    /// </summary>
    internal IDictionary<int, List<RectangleF>> GetRegionsByPage()
    {
        return this.regionsByPage;
    }

    /// <summary>
    /// Returns page numbers and associated positions map.
    /// </summary>
    internal IDictionary<int, IDictionary<ElementKey, RectangleF>> GetItemRegions()
    {
        return this.itemRegions;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Handles page start.
    /// </summary>
    /// <param name="marker">History marker.</param>
    public override void EnterEos(SizedItem marker)
    {
        // Pages are counted from 1, since the counter starts at zero and is raised before any item
        // on the page is visited.
        currentPage++;
    }

    /// <summary>
    /// Saves the accumulating matrix and applies the element transform.
    /// </summary>
    /// <param name="marker">History marker.</param>
    private void PushTransform(IDocumentHolder2 marker)
    {
        // The transform is saved and applied only when this check passes, and PopTransform tests
        // the same condition so pushes and pops stay paired.
        if (ValidityChecks.HasInvalidBounds(marker))
        {
            this.matrixHistory.Push(this.matrix.ffsu());
            // Prepend makes the element's own transform act before the transforms already
            // accumulated from its ancestors.
            this.matrix.ffsh(marker.GetTree(), MatrixOrder.Prepend);
        }
    }

    /// <summary>
    /// Restores the accumulating matrix.
    /// </summary>
    /// <param name="marker">History marker.</param>
    private void PopTransform(IDocumentHolder2 marker)
    {
        if (ValidityChecks.HasInvalidBounds(marker))
        {
            this.matrix = this.matrixHistory.Pop();
        }
    }

    /// <summary>
    /// Checks whether the item has to be positioned.
    /// </summary>
    /// <param name="text">Item key.</param>
    /// <returns><c>true</c>, if the item has to be positioned.</returns>
    private static bool IsTrackable(ElementKey text)
    {
        // An item is tracked if it is a default item with a non-empty destination name, or a
        // linked item that jumps to a page number.
        return text != null &&
               ((text.GetKind() == AlignmentKind3.Default && !string.IsNullOrEmpty(text.GetDestinationName())) ||
                (text.GetKind() == AlignmentKind3.Linked && text.GetJump() == PageJumpKind.PageNum));
    }

    /// <summary>
    /// Stores the transformed position of the item on the current page.
    /// </summary>
    /// <param name="text">Item key.</param>
    /// <param name="rect">Dimensions.</param>
    private void AddItemRegion(ElementKey text, RectangleF rect)
    {
        IDictionary<ElementKey, RectangleF> dict;

        // Item regions are keyed by the page being rendered, not by the page the item points to.
        if (!this.itemRegions.TryGetValue(this.currentPage, out dict))
        {
            this.itemRegions.Add(
                this.currentPage, dict =
                                      new Dictionary<ElementKey, RectangleF>());
        }

        RectangleF val;
        // Only the first region recorded for a key on a page is kept; later visits of the same key
        // there are ignored.
        if (!dict.TryGetValue(text, out val))
        {
            // The rectangle is mapped through the accumulated matrix so it is stored in page
            // coordinates.
            dict.Add(text, this.matrix.ffse(rect));
        }
    }

    /// <summary>
    /// Stores the position of a page number item.
    /// </summary>
    /// <param name="text">Item key.</param>
    private void AddPageRegion(ElementKey text)
    {
        // Only items that jump to a page number have target-page regions.
        if (text.GetJump() != PageJumpKind.PageNum)
        {
            return;
        }

        List<RectangleF> rects;

        // These regions are grouped by the page the item refers to, and identical bounds are
        // stored once.
        bool update = this.regionsByPage.TryGetValue(text.GetPageNumber(), out rects);
        if (!update)
        {
            this.regionsByPage.Add(text.GetPageNumber(), rects = new List<RectangleF>());
        }

        if (!update || !rects.Contains(text.GetBounds()))
        {
            rects.Add(text.GetBounds());
        }
    }

    /// <summary>
    /// Handles styled element start.
    /// </summary>
    /// <param name="marker">History marker.</param>
    public override void EnterRwd(StyledElement3 marker)
    {
        // The transform is pushed in finally so every early return still pairs with the pop in
        // LeaveRwd.
        try
        {
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().akyb())
            {
                return;
            }

            ElementKey text = marker.GetFill();
            if (!IsTrackable(text))
            {
                return;
            }

            this.AddItemRegion(text, new BoundsCalculator2().MeasureBounds(marker));
            // While this value is set, item regions are still recorded but target-page regions are
            // not.
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().akzw() != null)
            {
                return;
            }

            this.AddPageRegion(text);
        }
        finally
        {
            this.PushTransform(marker);
        }
    }

    /// <summary>
    /// Handles styled element end.
    /// </summary>
    /// <param name="marker">History marker.</param>
    public override void LeaveRwd(StyledElement3 marker)
    {
        this.PopTransform(marker);
    }

    /// <summary>
    /// Handles image instances.
    /// </summary>
    /// <param name="marker">History marker.</param>
    public override void VisitHk(EditableImage marker)
    {
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().akyb())
        {
            return;
        }

        ElementKey text = marker.GetAttributes();
        if (!IsTrackable(text))
        {
            return;
        }

        this.AddItemRegion(text, marker.GetBounds());
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().akzw() != null)
        {
            return;
        }

        this.AddPageRegion(text);
    }

    /// <summary>
    /// Handles path instances.
    /// </summary>
    /// <param name="marker">History marker.</param>
    public override void __ndfabf5684f0b686e72731600(GraphicsPath2 marker)
    {
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().akyb())
        {
            return;
        }

        ElementKey text = marker.GetClipPath();
        if (!IsTrackable(text))
        {
            return;
        }

        this.AddItemRegion(text, new BoundsCalculator2().
                      MeasureBounds(marker));
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().akzw() != null)
        {
            return;
        }

        this.AddPageRegion(text);
    }

    /// <summary>
    /// Handles text block instances.
    /// </summary>
    /// <param name="marker">History marker.</param>
    public override void VisitZkg(TextBlock2 marker)
    {
        // Text blocks record only target-page regions, so both layout conditions suppress them
        // entirely.
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().akyb() ||
            TextMeasureContext.GetCurrent().GetLayoutEngine().akzw() != null)
        {
            return;
        }

        if (marker.GetBorder() == null)
        {
            return;
        }

        this.AddPageRegion(marker.GetBorder());
    }
    #endregion
}
