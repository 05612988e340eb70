/// <summary>
/// A sealed ContentNodeBase subclass that adds no members.
/// </summary>
internal sealed class ViewItem : ContentNodeBase
{
}
