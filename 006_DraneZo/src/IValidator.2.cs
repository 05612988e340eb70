/// <summary>
/// Accepts or rejects items, limited to types that implement IDescribed2.
/// </summary>
internal interface IValidator<T> where T : IDescribed2
{
	bool Accept(T item);
}
