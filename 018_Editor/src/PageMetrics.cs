/*
 * Runs a MetricsCalculator over the flag and info, then keeps its width and height. Both are read
 * only after Calculate.
 */
using System.Dynamic;
using System.Security.Cryptography;

internal sealed class PageMetrics : MetricsBase
{
    private MetricsCalculator calculator;
    private readonly int width;
    private readonly int height;

    public PageMetrics(bool flag, DualSourceInfo info)
    {
        calculator = new MetricsCalculator();
        calculator.Calculate(flag, info);

        width = calculator.GetWidth();
        height = calculator.GetHeight();
    }
}
