/*
 * Registers and unregisters message sinks, takes settings, and resolves a buffer sink for each
 * type.
 */
using System;

internal interface IHandlerRegistry2
{
    void Register(IMessageSink sink);
    void Unregister(IMessageSink sink);
    bool IsRegistered();
    void Configure(aaqy settings);
    IBufferSink Resolve(System.Type type);
}
