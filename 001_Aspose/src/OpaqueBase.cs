/// <summary>
/// Abstract base with no members and only a protected parameterless constructor.
/// </summary>
internal abstract class OpaqueBase
{
	protected OpaqueBase()
	{
	}
}
