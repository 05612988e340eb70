/// <summary>
/// Reads a box's four float edges: top, right, bottom and left.
/// </summary>
internal interface IBox4
{
float GetTop();
float GetRight();
float GetBottom();
float GetLeft();
}
