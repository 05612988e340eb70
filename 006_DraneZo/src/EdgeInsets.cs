/// <summary>
/// Stores four float edge offsets in top, right, bottom, left order.
/// </summary>
internal sealed class EdgeInsets
{
internal System.Single Top;
internal System.Single Right;
internal System.Single Bottom;
internal System.Single Left;
}
