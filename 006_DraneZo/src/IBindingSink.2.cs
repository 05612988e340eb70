/*
 * Binds a target to a runtime Type through a resolver, and attaches a visitor sink with a
 * type-change handler.
 */
using System;

internal interface IBindingSink
{
	void Bind(qx target, Type type, TypeResolver resolver);

	void Attach(IVisitorSink sink, TypeChangedHandler handler);
}
