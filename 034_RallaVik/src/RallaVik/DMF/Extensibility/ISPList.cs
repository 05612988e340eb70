/*
 * A list reduced to one read-only value: its parent web URL as a string.
 */
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[ComImport]
[Guid("70945072-7E40-4C9F-A4AC-8E2A7EEB9BAE")]
[TypeIdentifier]
public interface ISPList
{
	string ParentWebURL { get; }
}
