/*
 * COM-visible, read-only view of an entry: name, abgz kind, string value, 16-bit flags and whether
 * it is specified.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

[ComVisible(true)]
[RemoteAccess((AccessFlags)1)]
internal interface IEntryInfo
{
    string GetName();

    abgz GetKind();

    string GetValue();

    ushort GetFlags();

    bool IsSpecified();
}
