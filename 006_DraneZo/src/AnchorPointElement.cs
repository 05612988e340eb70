using System.Drawing;

/// <summary>Element that keeps an anchor location point.</summary>
internal sealed class AnchorPointElement : NameBase3
{
    #region Fields

    private System.Drawing.PointF locationPoint;

    #endregion

    #region Constructors and Destructors

    /// <summary>Constructor with passed locationPoint as parameter</summary>
    public AnchorPointElement(System.Drawing.PointF locationPoint) : base(5, 31)
    {
        this.locationPoint = locationPoint;
    }

    #endregion

    #region Public Properties

    /// <summary>Gets the location point.</summary>
    /// <returns></returns>
    public System.Drawing.PointF GetAnchorPoint()
    {
        return this.locationPoint;
    }

    #endregion
}
