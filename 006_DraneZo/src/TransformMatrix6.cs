/// <summary>
/// Float matrix fields named by row then column, from M11 through M43, with M41 to M43 in the
/// fourth row.
/// </summary>
internal sealed class TransformMatrix6
{
    internal float M11;
    internal float M12;
    internal float M13;
    internal float M14;
    internal float M21;
    internal float M22;
    internal float M23;
    internal float M24;
    internal float M31;
    internal float M32;
    internal float M33;
    internal float M34;
    internal float M41;
    internal float M42;
    internal float M43;
}
