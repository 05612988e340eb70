/*
 * Passes the stream and this probe to ResourceLoader2's akpq and returns the result cast to int.
 */
using System.IO;

internal sealed class StreamSizeProbe : ejl
{
	public StreamSizeProbe()
	{
	}

	public int ProbeStream(Stream stream)
	{
		return (int)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), StringTable.xjd(-301764450), this, stream);
	}
}
