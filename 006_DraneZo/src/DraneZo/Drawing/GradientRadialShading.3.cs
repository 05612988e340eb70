namespace DraneZo.Drawing;

/// <summary>
/// Setting of GradientRadial
/// </summary>
public class GradientRadialShading : PatternColorSpace
{
    private Point _start;
    private Point _end;
    private double _startingRadius;
    private double _endingRadius;
    private Color _startColor;
    private Color _endColor;
    private bool _extendBefore;
    private bool _extendAfter;

    /// <summary> ctor </summary>
    public GradientRadialShading()
    {
        // The default fill runs from white to black. The start and end points and both radii stay
        // unset until assigned.
        _startColor = Color.White;
        _endColor = Color.Black;
    }

    /// <summary>
    /// constructor
    /// </summary>
    public GradientRadialShading(Color startColor, Color endColor)
    {
        // Only the colours are taken here; points and radii keep their defaults.
        _startColor = startColor;
        _endColor = endColor;
    }

    /// <summary>
    /// Property for X and Y values for starting point
    /// </summary>
    public Point Start
    {
        get { return _start; }
        set { _start = value; }
    }

    /// <summary>
    /// Property for X and Y values for end point
    /// </summary>
    public Point End
    {
        get { return _end; }
        set { _end = value; }
    }

    /// <summary>
    /// Property for starting radius
    /// </summary>
    public double StartingRadius
    {
        get { return _startingRadius; }
        set { _startingRadius = value; }
    }

    /// <summary>
    /// Property for ending radius
    /// </summary>
    public double EndingRadius
    {
        get { return _endingRadius; }
        set { _endingRadius = value; }
    }

    /// <summary>
    /// Color for starting point
    /// </summary>
    public Color StartColor
    {
        get { return _startColor; }
        set { _startColor = value; }
    }

    /// <summary>
    /// Color for ending point
    /// </summary>
    public Color EndColor
    {
        get { return _endColor; }
        set { _endColor = value; }
    }

    /// <summary>
    /// Both extend flags default to false and are internal only. "Start" maps to _extendBefore and
    /// "End" to _extendAfter.
    /// </summary>
    internal bool GetExtendStart()
    {
        return _extendBefore;
    }

    internal void SetExtendStart(bool val)
    {
        this._extendBefore = val;
    }

    internal bool GetExtendEnd()
    {
        return _extendAfter;
    }

    internal void SetExtendEnd(bool val)
    {
        this._extendAfter = val;
    }
}
