/// <summary>
/// Reference holder for class types that adds settable cache and pending slots.
/// </summary>
internal interface ICachingHolder<T> : IReferenceHolder<T> where T : class
{
	uco<T> Cache();

	void Cache(uco<T> mapParentElement);

	quj<T> Pending();

	void Pending(quj<T> mapChildElement);
}
