/// <summary>
/// Sealed class with no members; it holds no state and defines no behaviour.
/// </summary>
internal sealed class EmptyTag
{
}
