/// <summary>
/// Binary operation that returns the larger of two doubles; on a tie, or when either value is NaN,
/// it returns b.
/// </summary>
internal sealed class MaxSelector : IBinaryOperation
{
    public double Blend(double a, double b)
    {
        if (a > b)
        {
            return a;
        }
        return b;
    }
}
