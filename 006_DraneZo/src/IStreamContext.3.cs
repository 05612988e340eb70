/*
 * Stream provider that also opens a StreamResult from an Operand.
 */
using System;

internal interface IStreamContext : IStreamProvider, IDisposable
{
    StreamResult   Open(Operand operand);
}
