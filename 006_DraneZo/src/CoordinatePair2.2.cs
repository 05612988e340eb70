/// <summary>
/// A LayoutSegment carrying two values, built empty by the constructor or filled by
/// FromCoordinates, which stores borderWidth in Top and borderHeight in Bottom.
/// </summary>
internal sealed class CoordinatePair2 : LayoutSegment
{
    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public CoordinatePair2()
         : base(default(BaseArgs))
    {
        Initialize(this);
    }

    protected static void Initialize(CoordinatePair2 owner)
    {
        LayoutSegment.Initialize(owner, null);
    }

    public static CoordinatePair2 FromCoordinates(double borderWidth, double borderHeight)
    {
        var style = new CoordinatePair2();
        style.Top = borderWidth;
        style.Bottom = borderHeight;
        return style;
    }

}
