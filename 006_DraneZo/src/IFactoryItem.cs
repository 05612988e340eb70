/// <summary>
/// Creates instances by generic type argument, and reports whether it is ready and what its label
/// is.
/// </summary>
internal interface IFactoryItem : IFactoryBase, IValueReader2
{
	object CreateInstance<T>();

	bool IsReady();

	string GetLabel();
}
