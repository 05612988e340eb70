/// <summary>
/// Abstract base for stream transforms that tracks a position within LowerBound and UpperBound and
/// keeps a work buffer sized by BlockMath.asum(). Skip, transform and checksum logic is left
/// abstract.
/// </summary>
internal abstract class StreamCodecBase : IndexRange
{
	protected int Mark;

	protected int Limit;

	protected int extent;

	protected int LowerBound;

	protected int UpperBound;

	protected int position;

	protected byte[] buffer = new byte[BlockMath.asum()];

	public abstract int Skip(int count);

	public abstract int Transform(int value, int count);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract int Checksum();

	public abstract void Transform(int value, int offset, int count);

	public abstract int Transform(BitWriter writer, int value, int offset, int count);

	public abstract void Transform(BitWriter writer, int value, int offset, int count, int flags);

	public void SetMark(int value)
	{
		Mark = value;
	}

	/// <summary>
	/// A value at or above UpperBound is clamped to UpperBound and returns true. A value below
	/// LowerBound also moves the position to UpperBound but returns false. With bounds 4 and 20, 25
	/// gives 20 and true, 10 gives 10 and true, and 2 gives 20 and false.
	/// </summary>
	public bool TrySeek(int value)
	{
		if (value >= UpperBound)
		{
			position = UpperBound;
			return true;
		}
		if (value >= LowerBound)
		{
			position = value;
			return true;
		}
		position = UpperBound;
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Current()
	{
		return position;
	}
}
