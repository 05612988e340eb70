/// <summary>
/// Has no fields or behavior, only a public parameterless constructor.
/// </summary>
internal sealed class ReservedTypeBuilder
{
	public ReservedTypeBuilder()
	{
	}
}
