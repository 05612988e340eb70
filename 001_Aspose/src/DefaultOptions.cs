/// <summary>
/// Empty sealed type with no members, state or behaviour.
/// </summary>
internal sealed class DefaultOptions
{
}
