/*
 * Gives the `ISPList` that a file list's items belong to.
 */
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[ComImport]
[Guid("41D8EA3D-0C5C-4416-9B48-DD9C9D380E32")]
[TypeIdentifier]
public interface IDMFFileListItemCollection
{
	ISPList List { get; }
}
