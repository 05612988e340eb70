/// <summary>
/// Sealed class declaring no members; its instances hold no state of their own.
/// </summary>
internal sealed class PlaceholderTag
{
}
