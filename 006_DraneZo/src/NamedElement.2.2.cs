/// <summary>
/// Abstract rnu subtype whose subclasses must supply an internal GetName.
/// </summary>
internal abstract class NamedElement : rnu
{
	internal abstract string GetName();
}
