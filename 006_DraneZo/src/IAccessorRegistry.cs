/*
 * Registers type factories per type and binds value callbacks to element acceptors.
 */
using System;
internal interface IAccessorRegistry
{
void Register(DeserializeContext context, System.Type type, TypeFactory factory);
void Bind(IElementAcceptor acceptor, ValueCallback callback);
}
