/// <summary>
/// An abstract DocumentNode subclass with no members, serving as a shared base type.
/// </summary>
internal abstract class ElementBase2 : DocumentNode
{
}
