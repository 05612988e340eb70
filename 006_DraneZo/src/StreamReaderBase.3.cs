/*
 * Abstract event base with three read-only properties, a request input, a position and a total
 * size, which subclasses supply.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal abstract class StreamReaderBase : IEvent
{
    public abstract IRequest Input
    {
        get;
    }

    public abstract int Position
    {
        get;
    }

    public abstract int TotalSize
    {
        get;
    }
}
