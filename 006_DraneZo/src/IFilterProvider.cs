/// <summary>
/// Maps RunProperties to a ColorValue9 filter, or to a default filter.
/// </summary>
internal interface IFilterProvider

{

	public abstract ColorValue9 GetFilter(RunProperties properties);

	public abstract ColorValue9 GetDefaultFilter(RunProperties properties);
}
