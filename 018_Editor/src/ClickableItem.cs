/// <summary>
/// An ElementNodeBase that also implements IItemMarker, adding no members.
/// </summary>
internal sealed class ClickableItem : ElementNodeBase, IItemMarker
{
}
