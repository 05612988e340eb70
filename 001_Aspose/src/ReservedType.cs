/// <summary>
/// Empty class holding no state, with only a public parameterless constructor.
/// </summary>
internal sealed class ReservedType
{

	public ReservedType()
	{
	}
}
