/*
 * Contract that binds a value, together with its Type, into an IAcceptor.
 */
using System;

internal interface IBinder
{
	void Bind(IAcceptor acceptor, object value, Type type);
}
