/// <summary>
/// Gives an integer width and an integer height.
/// </summary>
internal interface ISizeProvider
{
    int GetWidth();
    int GetHeight();
}
