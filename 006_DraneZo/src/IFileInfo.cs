/*
 * COM-visible IBlob extension that adds a Name and a LastModified value held as a long.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[xch]
[InterfaceVersion((VersionKind)3)]
interface IFileInfo : IBlob
{
	string Name { get; }

	long LastModified { get; }
}
