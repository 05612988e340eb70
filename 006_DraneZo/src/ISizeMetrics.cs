/// <summary>
/// Reports a width and a height as floats, with no setters.
/// </summary>
internal interface ISizeMetrics
{
    float GetWidth();
    float GetHeight();
}
