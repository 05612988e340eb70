/// <summary>
/// An ElementBase2 that implements IItemMarker and declares no members.
/// </summary>
internal sealed class NotifyingLinkItem : ElementBase2, IItemMarker
{
}
