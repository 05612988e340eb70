/*
 * Plain mutable record of seven numeric fields. Offset, length and total are 64-bit, while kind,
 * flags, level and count are 32-bit.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal sealed class EntryRecord
{
    public int Kind;

    public long Offset;

    public int Flags;

    public int Level;

    public int Count;

    public long Length;

    public long Total;
}
