/// <summary>
/// A single source for a width, given as a float.
/// </summary>
internal interface IWidthProvider
{
    float GetWidth();
}
