/*
 * Transforms one stream into another or wraps a stream, and reports its kind and whether it is
 * available.
 */
using System.IO;

internal interface IStreamTransform
{
	KeyKind GetKind();

	void Transform(Stream p0, Stream p1, int p2, object[] p3);

	Stream Wrap(Stream p0, int p1, object[] p2);

	bool IsAvailable();
}
