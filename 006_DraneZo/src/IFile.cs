/*
 * Extends a blob with a file name and a last-modified time as a long.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[obp]
[jcd(oad.All)]
interface IFile : IBlob
{
    string Name { get; }

    long LastModified { get; }
}
