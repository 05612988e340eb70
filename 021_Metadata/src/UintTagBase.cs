/// <summary>
/// Holds a length next to the length given at construction. IsModified is true when either the
/// offset or the length has moved from its initial value.
/// </summary>
internal abstract class UintTagBase : AlignedBlock
{
	private readonly uint initialLength;

	private uint length;

	protected UintTagBase(uint a, uint b)
		: base(a)
	{
		this.initialLength = b;
		this.length = b;
	}

	public override uint GetLength()
	{
		return this.length;
	}

	public override bool GetAlignment()
	{
		return false;
	}

	public virtual bool IsModified()
	{
		return this.GetInitialOffset() != this.Offset() || (this.initialLength != this.length);
	}

	public void ApplyOffset(int a)
	{
		this.length = AlignmentHelper.AddOffset(this.length, a);
	}
}
