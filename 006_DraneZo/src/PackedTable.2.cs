/*
 * Adds two public array fields to TokenBase: ushort Offsets and tiy Entries. Both are null until
 * assigned, and each offset is limited to the range 0 to 65535.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal sealed class PackedTable : TokenBase
{
#pragma warning disable
    public ushort[] Offsets;

    public tiy[] Entries;
#pragma warning restore
}
