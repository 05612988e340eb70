/// <summary>
/// Holds fifteen internal mutable float fields, Coefficient1 through Coefficient15, with no
/// behavior; a new instance starts with every coefficient at 0.
/// </summary>
internal sealed class MetricsBlock
{
    internal float Coefficient1;

    internal float Coefficient2;

    internal float Coefficient3;

    internal float Coefficient4;

    internal float Coefficient5;

    internal float Coefficient6;

    internal float Coefficient7;

    internal float Coefficient8;

    internal float Coefficient9;

    internal float Coefficient10;

    internal float Coefficient11;

    internal float Coefficient12;

    internal float Coefficient13;

    internal float Coefficient14;

    internal float Coefficient15;
}
