/// <summary>
/// Padding given as four float sides: top, right, bottom and left.
/// </summary>
internal interface IPadding
{
    float GetTop();
    float GetRight();
    float GetBottom();
    float GetLeft();
}
