/// <summary>
/// Sealed class with no members, so its instances carry no data.
/// </summary>
internal sealed class EmptyRecord
{
}
