using System;

/// <summary>
/// Disposable float list that owns one inner array-backed list and forwards indexing and counts to
/// it. The list is sized from a normalized rectangle's width times height or from an explicit
/// count, and prefilled with a value. The static CopyBuffer overloads unwrap FloatBuffer wrappers
/// and wrap raw arrays, so every copy reduces to one Array.Copy between two FloatBuffer2 arrays.
/// Any other pair of list types is rejected with NotSupportedException. Disposing releases the
/// inner list and clears the reference.
/// </summary>
internal sealed class FloatBuffer : DisposableBase4, IIndexedFloatList, IBufferStream
{
	private readonly long count;

	private readonly IntRect source;

	private readonly float fill;

	private IIndexedFloatList inner;

	public FloatBuffer(IntRect rect, float fill)
	{
		rect.Normalize();
		// Width and height are multiplied as long, so a 50000 by 50000 rectangle gives
		// 2,500,000,000 rather than wrapping around in int.
		count = (long)rect.GetWidth() * (long)rect.GetHeight();
		source = rect;
		this.fill = fill;
		Allocate();
	}

	public FloatBuffer(long count, float fill)
	{
		this.count = count;
		source = IntRect.GetEmpty();
		this.fill = fill;
		Allocate();
	}

	internal IntRect GetSource()
	{
		return source;
	}

	public int Count()
	{
		return inner.Count();
	}

	public long LongCount()
	{
		return inner.LongCount();
	}

	public float this[int index]
	{
		get
		{
			return inner[index];
		}
		set
		{
			inner[index] = value;
		}
	}

	public float this[long index]
	{
		get
		{
			return inner[index];
		}
		set
		{
			inner[index] = value;
		}
	}

	internal IIndexedFloatList GetInner()
	{
		return inner;
	}

	internal float[] AsFloatArray()
	{
		FloatBuffer2 values = inner as FloatBuffer2;
		if (values == null)
		{
			return null;
		}
		return values.GetValues();
	}

	public static void CopyBuffer(IIndexedFloatList source, long sourceIndex, IIndexedFloatList destination, long destinationIndex, long length)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580340185));
		}
		if (destination == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580340178));
		}
		// Unwrapping lets a FloatBuffer on either side take part in the direct array copy.
		if (source is FloatBuffer)
		{
			source = ((FloatBuffer)source).inner;
		}
		if (destination is FloatBuffer)
		{
			destination = ((FloatBuffer)destination).inner;
		}
		if (source is FloatBuffer2 && destination is FloatBuffer2)
		{
			Array.Copy(((FloatBuffer2)source).GetValues(), sourceIndex, ((FloatBuffer2)destination).GetValues(), destinationIndex, length);
			return;
		}
		throw new NotSupportedException();
	}

	public static void CopyBuffer(float[] source, long sourceIndex, IIndexedFloatList destination, long destinationIndex, long length)
	{
		IIndexedFloatList wrapped = source != null ? new FloatBuffer2(source) : null;
		CopyBuffer(wrapped, sourceIndex, destination, destinationIndex, length);
	}

	public static void CopyBuffer(IIndexedFloatList source, long sourceIndex, float[] destination, long destinationIndex, long length)
	{
		IIndexedFloatList wrapped = destination != null ? new FloatBuffer2(destination) : null;
		CopyBuffer(source, sourceIndex, wrapped, destinationIndex, length);
	}

	protected override void OnDisposing()
	{
		StreamHelper.DisposeIfDisposable(inner);
		inner = null;
		base.OnDisposing();
	}

	private void Allocate()
	{
		// A negative count is reported as an overflow before any array is created.
		if (count < 0L)
		{
			throw new OverflowException();
		}
		IIndexedFloatList values = new FloatBuffer2(new float[count]);
		// A new float array already holds zeros, so the fill loop runs only for a nonzero fill.
		if (!fill.Equals(0f))
		{
			for (int i = 0; i < count; i++)
			{
				values[i] = fill;
			}
		}
		inner = values;
	}
}
