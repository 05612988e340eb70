/// <summary>
/// Root and property accessor with a generic service lookup, a has-value test and a count.
/// </summary>
internal interface IValueProvider : IRoot, IPropertyAccessor {
	object GetService<T>();
	bool HasValue();
	int GetCount();
}
