/*
 * Script-visible file object: a blob slice that adds a name and a last-modified time.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ptc]
[pmt(kar.All)]
internal interface IFileEntry : IBlobSlice // File
{
    string Name { get; }
    long LastModified { get; }

}
