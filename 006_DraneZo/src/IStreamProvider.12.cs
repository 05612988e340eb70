/*
 * Opens streams by name and reports whether the provider is available.
 */
using System.IO;

internal interface IStreamProvider
{
	Stream OpenStream(string name);

	bool IsAvailable();
}
