/// <summary>
/// Factory that resolves services, creates maps, and tracks slots by integer index.
/// </summary>
internal interface IIndexedCollection : IFactoryBase, IValueReader2
{
	object ResolveService<T_c>();

	object CreateMap<K_c, V_c>();

	int GetSize(int index);

	bool IsAllocated(int n);

	bool IsReserved(int n);

	void Release(int n);

	object GetOwner();
}
