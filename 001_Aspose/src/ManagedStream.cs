/*
 * Forwards each BasicStream constructor unchanged, and routes disposal straight to DisposeCore
 * without calling the base Dispose.
 */
using System.IO;

internal sealed class ManagedStream : BasicStream {
	public ManagedStream(Stream stream) : base(stream) {
	}

	public ManagedStream(Stream stream, bool leaveOpen) : base(stream, leaveOpen) {
	}

	public ManagedStream(Stream stream, StreamOptions type) : base(stream, type) {
	}

	public ManagedStream(Stream stream, int bit) : base(stream, bit) {
	}

	public ManagedStream(Stream stream, int bit, bool signed) : base(stream, bit, signed) {
	}

	protected override void Dispose (bool disposing)
	{
		DisposeCore(disposing);
	}
}
