/// <summary>
/// Reports whether a value is present as a bool.
/// </summary>
internal interface IHasValue
{
	bool HasValue();
}
