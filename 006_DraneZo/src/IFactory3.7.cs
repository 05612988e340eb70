/// <summary>
/// Factory contract, also an option reader, that creates instances by type argument and returns
/// them as object; it also reports readiness and an identifier.
/// </summary>
internal interface IFactory3 : IFactoryBase, IOptionReader
{
	object CreateInstance<T>();

	bool IsReady();

	string GetIdentifier();
}
