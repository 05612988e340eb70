/*
 * Reads into an izp result from an archive, a file path or a stream, each with an mgt context.
 */
using System.IO;

internal interface IReadResultProvider
{
	izp<wwy.wwz, mgt> Read(mgt context, IStreamArchive archive);

	izp<wwy.wwz, mgt> Read(mgt context, string path);

	izp<wwy.wwz, mgt> Read(mgt context, Stream stream);
}
