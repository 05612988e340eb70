/*
 * Exposes a file list's whole item collection and, separately, its currently selected items as an
 * enumerable.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[ComImport]
[Guid("E65B33D7-8102-4D64-991A-25920FA002D9")]
[TypeIdentifier]
public interface IDMFFileList
{
	IDMFFileListItemCollection Items { get; }

	IEnumerable<IDMFFileListItem> SelectedItems { get; }
}
