/// <summary>
/// Exposes values[start .. start+len) of a shared array, without copying, as a sequence that can be
/// counted, indexed and enumerated.
/// </summary>
internal sealed class IntArraySegment : Enumerable
{
	private readonly int[] values;
	private readonly int segmentStart;
	private readonly int segmentEnd;
	private int position = -1;

	internal IntArraySegment(int[] imparr, int start, int len)
	{
		values = imparr;
		segmentStart = start;
		segmentEnd = start + len;
		position = start - 1;
	}

	public override int Count
	{
		get
		{
			return segmentEnd - segmentStart;
		}
	}

	/// <summary>
	/// The index is relative to the segment: index 0 reads values[segmentStart].
	/// </summary>
	public override int this[int index]
	{
		get
		{
			return values[index + segmentStart];
		}
	}

	/// <summary>
	/// Position starts one before the segment, so with start 3 and len 2 the calls land on 3 and 4,
	/// then return false at 5.
	/// </summary>
	public override bool MoveNext()
	{
		position++;
		return position < segmentEnd;
	}

	public override void Reset()
	{
		position = segmentStart - 1;
	}

	public override int Current
	{
		get
		{
			return values[position];
		}
	}
}
