/// <summary>
/// Fifteen internal float fields, Coefficient01 through Coefficient15, with no methods; callers set
/// and read them directly, nothing in the class checks their ranges, and each is 0 until assigned.
/// </summary>
internal sealed class LayoutMetrics
{
    internal float Coefficient01;

    internal float Coefficient02;

    internal float Coefficient03;

    internal float Coefficient04;

    internal float Coefficient05;

    internal float Coefficient06;

    internal float Coefficient07;

    internal float Coefficient08;

    internal float Coefficient09;

    internal float Coefficient10;

    internal float Coefficient11;

    internal float Coefficient12;

    internal float Coefficient13;

    internal float Coefficient14;

    internal float Coefficient15;
}
