/// <summary>
/// Declares an empty abstract class with no members, state or behaviour.
/// </summary>
internal abstract class AttributeLookup
{
}
