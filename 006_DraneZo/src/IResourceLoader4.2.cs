/*
 * Loads a request from a resource store, a file path or a stream, and every overload returns the
 * same outcome type.
 */
using System.IO;

[InterfaceVersion(VersionKind.Version2)]
internal interface IResourceLoader4
{
	Outcome<ResourceKind, LoadRequest> Load(LoadRequest request, IResourceStore store);

	Outcome<ResourceKind, LoadRequest> Load(LoadRequest request, string path);

	Outcome<ResourceKind, LoadRequest> Load(LoadRequest request, Stream stream);
}
