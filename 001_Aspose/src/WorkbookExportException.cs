/*
 * Defines a serializable exception over byo with four constructors, each passing its arguments
 * straight to the base.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class WorkbookExportException : byo
{
    public WorkbookExportException()
    {
    }

    public WorkbookExportException(string c) : base(c) { }

    public WorkbookExportException(string c, System.Exception e) : base(c, e) { }

    protected WorkbookExportException(SerializationInfo c, StreamingContext e) : base(c, e) { }
}
