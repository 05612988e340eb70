internal sealed class CacheDefaults
{
	/// <summary>
	/// One mapper in Default mode, created when the type is initialized and shared by every caller.
	/// </summary>
	public static readonly IValueMapper DefaultMapper = new HashValueMapper(MapperMode.Default);
}
