/// <summary>
/// A second empty IDrawingItem implementation, adding no members.
/// </summary>
internal sealed class FrameItem : IDrawingItem
{
}
