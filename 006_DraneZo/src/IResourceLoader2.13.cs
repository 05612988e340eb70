/*
 * Loader with a float scale and an IOpacityProvider source that opens streams by path string.
 */
using System.IO;

internal interface IResourceLoader2
{
	IOpacityProvider GetSource();

	float GetScale();

	Stream OpenStream(string path);
}
