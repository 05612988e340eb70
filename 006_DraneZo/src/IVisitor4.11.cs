/*
 * Visitor over value holders that passes a caller-chosen state of type T to each call. ShouldVisit
 * and both VisitPair overloads return a bool, so a caller can skip values. Other methods visit,
 * enter, leave or apply a type to a value, or transform it between source and target types.
 */
using System;

internal interface IVisitor4<T>
{
	bool ShouldVisit(IValueHolder2 value, T state);

	bool VisitPair(IValueHolder2 key, IValueHolder2 value, T state);

	bool VisitPair(IPropertyInfo2 property, IValueHolder2 value, T state);

	void Visit(IValueHolder2 value, T state);

	void Transform(IValueHolder2 value, Type sourceType, Type targetType, T state);

	void Enter(IValueHolder2 value, T state);

	void Apply(IValueHolder2 value, Type type, T state);

	void Leave(IValueHolder2 value, T state);
}
