/*
 * Event argument for a failed content load. Create is the only way to build one; it sets the owner
 * to Document2.Failed and keeps the exception.
 */
using System;
using Aspose.Diagram;
internal sealed class FailureRecord : ContentEventArgs
{
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Exception innerException;
    
    private FailureRecord()
    {
        
    }
    internal static FailureRecord Create(string name, ContentSource source, System.Exception exception)
    {
        FailureRecord record = new FailureRecord();
        record.SetOwner(Document2.Failed);
        record.SetName(name);
        record.SetSource(source);
        record.innerException = exception;
        return record;
    }
    public System.Exception GetInnerException()
    {
        return this.innerException;
    }
    /// <summary>
    /// The text comes from the source's qlg(), not from the stored exception.
    /// </summary>
    public string GetMessageText()
    {
        return this.GetSource().qlg();
    }
}
