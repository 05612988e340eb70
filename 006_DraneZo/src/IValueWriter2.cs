/*
 * Binding operations over an instance of T0: tests, comparisons against another binding or
 * reflection info, unbind, store, reset, and bind or convert using interface and implementation
 * types.
 */
using System;

internal interface IValueWriter2<T0>
{
	bool Test(BindingBase binding, T0 instance);

	bool Compare(BindingBase binding, BindingBase other, T0 instance);

	bool Compare(IReflectionInfo info, BindingBase other, T0 instance);

	void Unbind(BindingBase binding, T0 instance);

	void Convert(BindingBase binding, Type interfaceType, Type implementationType, T0 instance);

	void Store(BindingBase binding, T0 instance);

	void Bind(BindingBase binding, Type interfaceType, T0 instance);

	void Reset(BindingBase binding, T0 instance);
}
