/*
 * File store that checks whether a path exists, opens gw entries or raw streams, and copies
 * entries to other entries or to streams.
 */
using System.IO;

internal interface IResourceStore2 : IStreamWriter2, IKeySource
{
	bool Exists(string filePath);

	gw Open(string filePath, gw.gy type);

	Stream Open(string filePath);

	void Copy(gw source, gw dest);

	void CopyTo(gw source, Stream outStream);
}
