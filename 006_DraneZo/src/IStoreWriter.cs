/*
 * Writer keyed by IPropertyAccessor in which the Try methods return bool outcomes, while Add, Set,
 * Map, Assign and Remove return nothing. Map and Assign also take Type arguments.
 */
using System;

internal interface IStoreWriter<T0>
{
	bool TryAdd(IPropertyAccessor p0, T0 p1);

	bool TryUpdate(IPropertyAccessor p0, IPropertyAccessor p1, T0 p2);

	bool TryUpdateFrom(IAttributeHolder p0, IPropertyAccessor p1, T0 p2);

	void Add(IPropertyAccessor p0, T0 p1);

	void Map(IPropertyAccessor p0, Type p1, Type p2, T0 p3);

	void Set(IPropertyAccessor p0, T0 p1);

	void Assign(IPropertyAccessor p0, Type p1, T0 p2);

	void Remove(IPropertyAccessor p0, T0 p1);
}
