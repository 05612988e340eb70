/// <summary>
/// Builds a generic key-value map and returns a snapshot, both typed only as object.
/// </summary>
internal interface IMapSource : IEquatable2, IIndexedValues
{
	object BuildMap<TKey, TValue>();

	object GetSnapshot();
}
