/// <summary>
/// Fifteen independent float weights, numbered 01 to 15, held as mutable fields that each start at
/// zero.
/// </summary>
internal sealed class WeightSet
{
    internal float Weight01;
    internal float Weight02;
    internal float Weight03;
    internal float Weight04;
    internal float Weight05;
    internal float Weight06;
    internal float Weight07;
    internal float Weight08;
    internal float Weight09;
    internal float Weight10;
    internal float Weight11;
    internal float Weight12;
    internal float Weight13;
    internal float Weight14;
    internal float Weight15;
}
