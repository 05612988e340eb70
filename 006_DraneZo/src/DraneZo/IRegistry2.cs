/*
 * Generic registry keyed by ITypeDescriptor that stores T0 values. Its three Try methods report
 * success as a bool, while store, register, insert, replace and update return nothing.
 */
using System;

namespace DraneZo
{
	internal interface IRegistry2<T0>
	{
		bool TryAdd(ITypeDescriptor p0, T0 p1);

		bool TryMerge(ITypeDescriptor p0, ITypeDescriptor p1, T0 p2);

		bool TryMerge(IAttributeHolder p0, ITypeDescriptor p1, T0 p2);

		void Store(ITypeDescriptor p0, T0 p1);

		void Register(ITypeDescriptor p0, Type p1, Type p2, T0 p3);

		void Insert(ITypeDescriptor p0, T0 p1);

		void Replace(ITypeDescriptor p0, Type p1, T0 p2);

		void Update(ITypeDescriptor p0, T0 p1);
	}
}
