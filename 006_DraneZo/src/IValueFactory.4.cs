/// <summary>
/// Root and property accessor that creates an object for the type argument T.
/// </summary>
internal interface IValueFactory : IRoot, IPropertyAccessor {
	object Create<T>();
}
