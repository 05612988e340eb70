/*
 * Contract that takes a stream and TransformOptions and returns a Stream.
 */
using System.IO;
using System.Security;
using System.Xml.XPath;

internal interface IStreamTransformer
{
	Stream Transform(Stream stream, TransformOptions options);
}
