/// <summary>
/// Reports a width and a height as floats.
/// </summary>
internal interface IDimensions
{
    float GetWidth();
    float GetHeight();
}
