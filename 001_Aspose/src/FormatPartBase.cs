/// <summary>
/// Abstract FieldElement2 subtype that adds no members, only a protected parameterless constructor
/// for subclasses.
/// </summary>
internal abstract class FormatPartBase : FieldElement2
{
	protected FormatPartBase()
	{
	}
}
