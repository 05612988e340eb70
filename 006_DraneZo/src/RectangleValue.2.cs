/// <summary>
/// Rectangle stored as an origin plus a signed size; outside code can read it but not change it,
/// and the edge properties normalise negative sizes so that Left &lt;= Right and Top &lt;= Bottom.
/// </summary>
internal class RectangleValue : ICssNode, IRectReadOnly {
    protected double x;
    protected double y;
    protected double width;
    protected double height;
    /// <summary>
    /// Values are stored exactly as given, so a negative width or height is kept.
    /// </summary>
    public RectangleValue(double x, double y, double width, double height) {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
    public double X {
        get {
            return x;
        }
    }
    public double Y {
        get {
            return y;
        }
    }
    public double Width {
        get {
            return width;
        }
    }
    public double Height {
        get {
            return height;
        }
    }
    /// <summary>
    /// Example: x = 10 and width = -4 give Left = min(6, 10) = 6 and Right = 10, while X and Width
    /// still return 10 and -4.
    /// </summary>
    public double Left {
        get {
            return System.Math.Min(x + width, x);
        }
    }
    public double Top {
        get {
            return System.Math.Min(y + height, y);
        }
    }
    public double Right {
        get {
            return System.Math.Max(x + width, x);
        }
    }
    public double Bottom {
        get {
            return System.Math.Max(y + height, y);
        }
    }
    /// <summary>
    /// Returns the read-only rectangle interface rather than this concrete class.
    /// </summary>
    public override System.Type GetInterfaceType() {
        return typeof(IRectReadOnly);
    }
}
