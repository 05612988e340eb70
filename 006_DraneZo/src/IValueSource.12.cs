/// <summary>
/// Gives a generic value as object, a readiness flag and an int rank.
/// </summary>
internal interface IValueSource : IEquatable2, IIndexedValues
{
	object GetValue<T>();

	bool IsReady();

	int GetRank();
}
