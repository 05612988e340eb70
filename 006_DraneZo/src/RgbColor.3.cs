/// <summary>
/// Mutable red, green and blue components, each held as a full int.
/// </summary>
internal sealed class RgbColor
{
    internal global::System.Int32 Red;
    internal global::System.Int32 Green;
    internal global::System.Int32 Blue;
}
