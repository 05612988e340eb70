/// <summary>
/// Contract that exposes a read-only value set property.
/// </summary>
internal interface IValuesHolder
{
	ValueSet Values { get; }
}
