/// <summary>
/// Supplies a width and a height as floats.
/// </summary>
internal interface ISizeProvider2
{
    float GetWidth();

    float GetHeight();
}
