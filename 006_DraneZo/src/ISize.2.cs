/// <summary>
/// Reports a width and a height as floats.
/// </summary>
internal interface ISize
{
    float Width();
    float Height();
}
