/*
 * Wraps a stream with a settable done flag and a cursor state that Open builds once and reuses.
 */
using System.IO;

internal sealed class StreamCursor : CursorBase {
	private CursorState state;

	private Stream stream;

	private bool done;

	public StreamCursor(Stream stream) {
		this.stream = stream;
	}

	public bool GetDone() {
		return done;
	}

	public void SetDone(bool value) {
		done = value;
	}

	public CursorState GetState() {
		return state;
	}

	public CursorHandle Open() {
		// GetState returns null until the first Open.
		if (state == null)
		{
			state = new CursorState(this, stream);
		}
		return new CursorHandle(this);
	}
}
