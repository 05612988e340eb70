/*
 * One file-list entry, giving its full file path and its site path as strings.
 */
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[ComImport]
[Guid("A625C304-308B-4030-8511-417DF1863A73")]
[TypeIdentifier]
public interface IDMFFileListItem
{
	string FullFilePath { get; }

	string SitePath { get; }
}
