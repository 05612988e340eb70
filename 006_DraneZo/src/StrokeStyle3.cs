internal sealed partial class StrokeStyle3 : DataBlock7, IReadinessCheck
{
    public static string GetTypeName()
    {
        // Returns a decoded constant that is the same for every instance.
        return StringDecoder2.GetString(1580594400);
    }

    public float GetStrokeWidth()
    {
        return strokeWidth;
    }

    public KeyIndexMap GetStartCap()
    {
        return startCap;
    }

    public KeyIndexMap GetEndCap()
    {
        return endCap;
    }

    public TrackedRange GetDashStyle()
    {
        return dashStyle;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReady()
    {
        // Readiness is simply the isEnabled flag.
        return isEnabled;
    }

    /// <summary>
    /// Converts a number to a <see cref="PositionKind" />.
    /// </summary>
    /// <param name="code">A number from 0 to 4.</param>
    public static PositionKind FromCode(int code)
    {
        // Codes outside 0 to 4 throw ArgumentException with a message built from a decoded
        // template. For example, 5 throws, while 3 is cast directly to PositionKind value 3.
        if (code < 0 || code > 4)
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580478692), code));
        return (PositionKind)code;
    }

    /// <summary>
    /// These values are exposed only through the getters above, with no setters declared here.
    /// </summary>
    private float strokeWidth;
    private KeyIndexMap startCap;
    private KeyIndexMap endCap;
    private TrackedRange dashStyle;
    private SourcedRange source;
    protected bool isEnabled;
}
