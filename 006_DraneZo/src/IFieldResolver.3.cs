/*
 * Three CreateFromNode overloads load from a NodeInfo plus an archive, a path or a stream, each
 * returning a load status with a NodeInfo.
 */
using System.IO;

internal interface IFieldResolver
{
	Outcome<NodeLoader.LoadStatus, NodeInfo> CreateFromNode(NodeInfo node, IZipArchive archive);

	Outcome<NodeLoader.LoadStatus, NodeInfo> CreateFromNode(NodeInfo node, string path);

	Outcome<NodeLoader.LoadStatus, NodeInfo> CreateFromNode(NodeInfo node, Stream stream);
}
