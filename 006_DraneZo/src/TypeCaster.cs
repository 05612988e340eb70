/// <summary>
/// Resolves IRecordWriter from the registry; a non-matching result throws InvalidCastException.
/// </summary>
internal sealed class TypeCaster
{
	public static IRecordWriter Cast(IHandlerRegistry2 registry)
	{
		return (IRecordWriter)registry.Resolve(typeof(IRecordWriter));
	}
}
