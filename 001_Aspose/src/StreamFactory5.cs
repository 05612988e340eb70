/*
 * Picks a stream wrapper for a given stream: segmented or plain, both with a buffer size, or
 * managed or basic. Each wrapper gets true as its last argument.
 */
using System.IO;

internal static class StreamFactory5 {
	internal static Stream CreateStream(Stream stream, int bufferSize, bool segmented) {
		if (!segmented) {
			return new PlainStream(stream, bufferSize, true);
		}
		return new SegmentedStream(stream, bufferSize, true);
	}

	internal static Stream CreateStream(Stream stream, bool managed) {
		if (!managed) {
			return new BasicStream(stream, true);
		}
		return new ManagedStream(stream, true);
	}
}
