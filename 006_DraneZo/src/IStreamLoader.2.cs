/*
 * Loads content into a RequestHandler from a stream provider, a path or a stream.
 */
using System.IO;

internal interface IStreamLoader
{
	/// <summary>
	/// Each overload returns a pair made of a LoadStatus and the handler.
	/// </summary>
	ResultPair<ImagingTypes.LoadStatus, RequestHandler> Load(RequestHandler handler, IStreamProvider2 provider);
	ResultPair<ImagingTypes.LoadStatus, RequestHandler> Load(RequestHandler handler, string path);
	ResultPair<ImagingTypes.LoadStatus, RequestHandler> Load(RequestHandler handler, Stream stream);
}
