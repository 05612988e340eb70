/// <summary>
/// Sealed class with no members, fields or behavior.
/// </summary>
internal sealed class ConstantsHolder
{
}
