/*
 * Opens a named resource as a stream and reports whether resources are available.
 */
using System.IO;

internal interface IResourceOpener
{
	Stream OpenResource(string name);

	bool IsAvailable();
}
