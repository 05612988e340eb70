internal sealed class ScaleInfo
{
    /// <summary>
    /// A new instance has factor 0, which would scale any size to zero.
    /// </summary>
    public double factor;
    public ScaleMode mode;
}
