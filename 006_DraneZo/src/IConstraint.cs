/// <summary>
/// Predicate over items that implement INameProvider2; Satisfies returns true when an item passes.
/// </summary>
internal interface IConstraint<T> where T : INameProvider2
{
	bool Satisfies(T item);
}
