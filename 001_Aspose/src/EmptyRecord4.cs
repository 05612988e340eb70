/// <summary>
/// Memberless type; instances carry no data beyond their type identity.
/// </summary>
internal sealed class EmptyRecord4
{
}
