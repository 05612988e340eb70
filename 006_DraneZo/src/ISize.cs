/// <summary>
/// Contract exposing a float width and a float height.
/// </summary>
internal interface ISize
{
    float GetWidth();
    float GetHeight();
}
