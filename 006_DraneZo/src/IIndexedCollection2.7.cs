/// <summary>
/// Extends a container of reference-type items with node and cursor accessors.
/// </summary>
internal interface IIndexedCollection2<T0> : IContainer2<T0> where T0 : class
{
	qpy<T0> GetNodes();

	void SetNodes(qpy<T0> value);

	bwt<T0> GetCursor();

	void SetCursor(bwt<T0> value);
}
