/*
 * Mutable holder that pairs a source object with an offset and a count. All three are public
 * fields and are not validated.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal sealed class BufferSlot
{
    public agz Source;

    public int Offset;

    public int Count;
}
