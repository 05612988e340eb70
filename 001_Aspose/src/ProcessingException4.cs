/*
 * An Exception subclass with only the empty and message constructors and no added data.
 */
using System;
using System.Runtime.InteropServices;

[Guid("EBC25CF6-9120-4283-B972-0E5520D0000E")]
internal sealed class ProcessingException4 : Exception
{
    public ProcessingException4() { }
    public ProcessingException4(string message) : base(message) { }
}
