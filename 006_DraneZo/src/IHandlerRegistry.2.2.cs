/*
 * Registers, under a name, a callback that receives a ValueDescriptor.Field.
 */
using System;

internal interface IHandlerRegistry
{
    void Register(string name, System.Action<ValueDescriptor.Field> handler);
}
