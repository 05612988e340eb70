/// <summary>
/// Single-method contract that hands out an IStyleCache through GetCache.
/// </summary>
internal interface ICacheHolder
{
	IStyleCache GetCache();
}
