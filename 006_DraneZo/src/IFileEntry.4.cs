/*
 * Blob that also has a name and a last-modified value stored as a long.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[DomObject]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal interface IFileEntry : IBlob
{
    string Name { get; }

    long LastModified { get; }
}
