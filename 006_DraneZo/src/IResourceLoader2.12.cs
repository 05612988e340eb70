/*
 * Produces a ckd of ygu.ygv and aaqw from an aaqw, loaded from a resource store, a path string or
 * a Stream.
 */
using System.IO;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

[InterfaceVersion((VersionKind)2)]
interface IResourceLoader2
{
	ckd<ygu.ygv, aaqw> Load(aaqw p0, IResourceStore p1);

	ckd<ygu.ygv, aaqw> LoadFromPath(aaqw p0, string p1);

	ckd<ygu.ygv, aaqw> LoadFromStream(aaqw p0, Stream p1);
}
