using System.Collections.Generic;

using Point = System.Drawing.PointF;

/// <summary>
/// Selection record.
/// </summary>
internal sealed class Selection
{
    /// <summary>
    /// The starting point.
    /// </summary>
    private Point startPoint;

    /// <summary>
    /// The ending point.
    /// </summary>
    private Point endPoint;

    /// <summary>
    /// A value indicating whether the selection is enabled.
    /// </summary>
    private bool isEnabled;

    /// <summary>
    /// The hits.
    /// </summary>
    private List<AnchorState> hits
        = new List<AnchorState>();

    /// <summary>
    /// Initialises a new instance of the <see cref="Selection"/> class.
    /// </summary>
    public Selection()
    {
    }

    /// <summary>
    /// Gets the starting point.
    /// </summary>
    /// <value>The starting point.</value>
    internal Point GetStartPoint()
    {
        // PointF defaults to (0,0), so a new selection is collapsed until a point is set.
        return this.startPoint;
    }

    /// <summary>
    /// Sets the starting point.
    /// </summary>
    /// <value>The starting point.</value>
    internal void SetStartPoint(Point value)
    {
        this.startPoint = value;
    }

    /// <summary>
    /// Gets the ending point.
    /// </summary>
    /// <value>The ending point.</value>
    internal Point GetEndPoint()
    {
        return this.endPoint;
    }

    /// <summary>
    /// Sets the ending point.
    /// </summary>
    /// <value>The ending point.</value>
    internal void SetEndPoint(Point value)
    {
        this.endPoint = value;
    }

    /// <summary>
    /// Gets a value indicating whether the selection is enabled.
    /// </summary>
    /// <value>A value indicating whether the selection is enabled.</value>
    internal bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    /// <summary>
    /// Sets a value indicating whether the selection is enabled.
    /// </summary>
    /// <value>A value indicating whether the selection is enabled.</value>
    internal void SetIsEnabled(bool value)
    {
        this.isEnabled = value;
    }

    /// <summary>
    /// Gets a value indicating whether both points are empty.
    /// </summary>
    /// <value>A value indicating whether both points are empty.</value>
    internal bool IsCollapsed()
    {
        // A point counts as empty only at exactly (0,0), so a selection whose start and end are
        // both the origin also reports as collapsed.
        return this.GetStartPoint().IsEmpty && this.GetEndPoint().IsEmpty;
    }

    /// <summary>
    /// Gets the hits.
    /// </summary>
    /// <value>The hits.</value>
    internal List<AnchorState> GetHits()
    {
        // The live list is returned, so callers change the hits in place.
        return this.hits;
    }
}
