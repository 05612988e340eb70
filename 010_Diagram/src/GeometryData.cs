/// <summary>
/// Plain field holder; Step, Divisor, Multiplier and Factor start at 1, and all other fields start
/// at zero.
/// </summary>
internal sealed class GeometryData : ControlData
{
    internal int Offset;

    internal int Length;

    internal int Tag;

    internal int Step = 1;

    internal int Divisor = 1;

    internal int Multiplier = 1;

    internal int Factor = 1;

    internal byte Kind;

    internal int Count;

    internal int Stride;

    internal GeometryData()
    {
    }
}
