/*
 * Wraps a WebPChunkReader so each decoded frame is exposed as a PixelLayer. Two layers trade roles
 * on every step, so the frame from the step before stays available for composing. The class is its
 * own enumerator: GetEnumerator returns this same object, so only one pass can run at a time.
 * Reset restarts the reader, and Dispose releases both layers and the reader.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal sealed class ChunkReader2 : IEnumerable<PixelLayer>, IEnumerator<PixelLayer>
{
	private readonly WebPChunkReader reader;
	private readonly DeviceState state;
	private PixelLayer current;
	private PixelLayer previous;

	public ChunkReader2(Stream stream, DeviceState state)
	{
		reader = new WebPChunkReader(stream, state);
		this.state = state;
	}

	object IEnumerator.Current
	{
		get { return Current; }
	}

	public PixelLayer Current
	{
		get { return current; }
	}

	/// <summary>
	/// The rectangle is anchored at the origin, with state.GetWidth() as its first size and
	/// state.GetIndex() as its second, the same values the two offset getters return.
	/// </summary>
	internal IntRect CreateLayoutInfo()
	{
		return new IntRect(0, 0, state.GetWidth(), state.GetIndex());
	}

	internal int GetFirstOffset()
	{
		return state.GetWidth();
	}

	internal int GetSecondOffset()
	{
		return state.GetIndex();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public IEnumerator<PixelLayer> GetEnumerator()
	{
		return this;
	}

	public bool MoveNext()
	{
		if (!reader.MoveNext())
		{
			return false;
		}
		// The swap moves the layer filled on the last step into previous before current is
		// refilled. The old previous buffer is reused, so after the first two steps no new layer
		// is allocated.
		SwapBuffers();
		if (current == null)
		{
			current = new PixelLayer();
		}
		current.CopyFromBuffer(reader.Current);
		// The reader's frame is disposed right after its pixels are copied, so the reader's
		// Current must not be used past this point.
		reader.Current.Dispose();
		// Composing only happens when the state is selected; on the first step previous is still
		// null.
		if (state.IsSelected())
		{
			current.ComposeOver(previous, state);
		}
		return true;
	}

	public void Reset()
	{
		// Reset keeps both layer buffers but marks them dirty, and then rewinds the reader.
		if (current != null)
		{
			current.SetDirty(true);
		}
		if (previous != null)
		{
			previous.SetDirty(true);
		}
		reader.Reset();
	}

	public void Dispose()
	{
		if (current != null)
		{
			current.Dispose();
		}
		if (previous != null)
		{
			previous.Dispose();
		}
		reader.Dispose();
	}

	private void SwapBuffers()
	{
		PixelLayer swap = current;
		current = previous;
		previous = swap;
	}
}
