/// <summary>
/// Extends uta with an integer slot index that each of the four copy methods carries over. Both
/// constructors pass the stream arguments to the base, and the second also applies a ColorValue
/// through SetMatrix. DeepClone and Clone rebuild an instance from the base fields fjro, fjrp, fjrq
/// and matrix, then copy the rest through the same base copy routines that CopyFieldsTo and
/// CopyShallowFieldsTo use.
/// </summary>
internal sealed class IndexedBlock : uta
{
	public IndexedBlock(int objectNumber, int unfilteredStreamLength, int offset, byte[] encodedStream) : base(unfilteredStreamLength, offset, encodedStream)
	{
		this.slotIndex = objectNumber;
	}

	public IndexedBlock(int objectNumber, int unfilteredStreamLength, int offset, byte[] encodedStream, ColorValue settings) : base(unfilteredStreamLength, offset, encodedStream)
	{
		this.slotIndex = objectNumber;
		base.SetMatrix(settings);
	}

	public int GetSlotIndex()
	{
		return this.slotIndex;
	}

	public void SetSlotIndex(int value)
	{
		this.slotIndex = value;
	}

	internal void CopyFieldsTo(IndexedBlock obj)
	{
		base.CloneDeepInto(obj);
		obj.slotIndex = this.slotIndex;
	}

	internal void CopyShallowFieldsTo(IndexedBlock obj)
	{
		base.__na25afaf334bd754e55c31197(obj);
		obj.slotIndex = this.slotIndex;
	}

	public override StyledShape DeepClone()
	{
		IndexedBlock block = new IndexedBlock(this.slotIndex, base.fjro, base.fjrp, base.fjrq, base.matrix);
		base.CloneDeepInto(block);
		return block;
	}

	public override object Clone()
	{
		IndexedBlock block = new IndexedBlock(this.slotIndex, base.fjro, base.fjrp, base.fjrq, base.matrix);
		base.__na25afaf334bd754e55c31197(block);
		return block;
	}

	internal int slotIndex;
}
