/// <summary>
/// Holds five X, Y, Z float triples, numbered one to five, as writable fields, with no methods or
/// checks.
/// </summary>
internal sealed class Coordinates2 {
    internal float X1;
    internal float Y1;
    internal float Z1;
    internal float X2;
    internal float Y2;
    internal float Z2;
    internal float X3;
    internal float Y3;
    internal float Z3;
    internal float X4;
    internal float Y4;
    internal float Z4;
    internal float X5;
    internal float Y5;
    internal float Z5;
}
