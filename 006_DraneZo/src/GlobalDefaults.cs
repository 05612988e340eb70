/// <summary>
/// Holds one process-wide set of rendering defaults. The static constructor creates it once and
/// GetInstance returns it. Every getter and setter reads or writes that shared object directly, so
/// a value set by one caller is what all later callers see. Setters store values as given, with no
/// range checks.
/// </summary>
internal sealed class GlobalDefaults
{
    /// <summary>
    /// The default instance.
    /// </summary>
    private static GlobalDefaults instance;

    private double tolerance;

    private double threshold;

    private double exponent;

    private double limit;

    private bool enabled;

    private bool snapping;

    private bool antialias;

    private bool smoothing;

    private bool debug;

    private double ratio;

    private double maxScale;

    /// <summary> 
    /// Initializes static members of the <see cref="GlobalDefaults"/> class.
    /// </summary>
    static GlobalDefaults()
    {
        // Runs once before the class is first used, and this is the only assignment of the field,
        // so GetInstance returns a non-null instance.
        instance = new GlobalDefaults();
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="GlobalDefaults"/> class from being created.
    /// </summary>
    private GlobalDefaults()
    {
        // The constructor is private, so the instance built in the static constructor is the only
        // one. All flags start true except debug. The numbers start at tolerance 0.01, threshold
        // 10, exponent 2, limit 5, ratio 1.0 and maxScale 100.0.
        enabled = true;
        snapping = true;
        tolerance = 0.01;
        threshold = 10;
        exponent = 2;
        limit = 5;
        antialias = true;
        smoothing = true;
        debug = false;
        ratio = 1.0;
        maxScale = 100.0;
    }

    /// <summary>
    /// Gets the default instance.
    /// </summary> 
    /// <returns>The default instance.</returns>
    public static GlobalDefaults GetInstance()
    {
        return instance;
    }

    public double GetRatio()
    {
        return ratio;
    }

    public void SetRatio(double value)
    {
        // Zero, negative or very large values are kept unchanged, like every other setter here.
        ratio = value;
    }

    public double GetMaxScale()
    {
        return maxScale;
    }

    public void SetMaxScale(double value)
    {
        maxScale = value;
    }

    public double GetTolerance()
    {
        return tolerance;
    }

    public void SetTolerance(double value)
    {
        tolerance = value;
    }

    public double GetThreshold()
    {
        return threshold;
    }

    public void SetThreshold(double value)
    {
        threshold = value;
    }

    public double GetExponent()
    {
        return exponent;
    }

    public void SetExponent(double value)
    {
        exponent = value;
    }

    public double GetLimit()
    {
        return limit;
    }

    public void SetLimit(double value)
    {
        limit = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool GetSnapping()
    {
        return snapping;
    }

    public void SetSnapping(bool value)
    {
        snapping = value;
    }

    public bool GetAntialias()
    {
        return antialias;
    }

    public void SetAntialias(bool value)
    {
        antialias = value;
    }

    public bool GetSmoothing()
    {
        return smoothing;
    }

    public void SetSmoothing(bool value)
    {
        smoothing = value;
    }

    public bool GetDebug()
    {
        return debug;
    }

    public void SetDebug(bool value)
    {
        debug = value;
    }
}
