/*
 * Loader that opens resource streams by path and reports a scale and its progress as a float.
 */
using System.IO;

internal interface IResourceLoader
{
	IScalable GetScale();
	float GetProgress();
	Stream OpenStream(string path);
}
