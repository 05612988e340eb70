/// <summary>
/// Read-only source of four float metric values, including ascent and descent.
/// </summary>
interface IFloatMetrics
{
    float GetMinimum();

    float GetMaximum();

    float GetAscent();

    float GetDescent();
}
