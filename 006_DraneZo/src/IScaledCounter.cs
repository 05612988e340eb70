/// <summary>
/// Counter with a settable int count and a read-only double scale.
/// </summary>
interface IScaledCounter
{
    int Count();
    void Count(int p0);
    double Scale();
}
