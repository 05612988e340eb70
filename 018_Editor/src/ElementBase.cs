/// <summary>
/// Abstract base type with no members of its own.
/// </summary>
internal abstract class ElementBase
{
}
