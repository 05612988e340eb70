/*
 * A disposable sink that accepts a record visitor.
 */
using System;

internal interface IVisitorSink : IDisposable
{
    void Accept(IRecordVisitor visitor);
}
