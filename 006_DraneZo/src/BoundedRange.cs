/// <summary>
/// Keeps one vector shared by every used slot, on top of the slot and used counts held by
/// BoundedSlots. Reads return that vector for used indices and the origin otherwise, writes accept
/// only that same vector, and GetSlots emits the two counts followed by X, Y and Z.
/// </summary>
internal sealed class BoundedRange : BoundedSlots
{
	private Vector3D range;

	public BoundedRange(int slotCount, int usedCount, Vector3D value)
		: base(slotCount, usedCount)
	{
		range = value;
	}

	public override Vector3D GetSlot(int index)
	{
		if (IsSlotUsed(index))
		{
			return range;
		}
		return Vector3D.Origin;
	}

	public override bool TrySetSlot(int index, Vector3D value)
	{
		if (!range.Equals(value))
		{
			return false;
		}
		// A write is allowed at the last slot or at the slot just past the used count, even if
		// that slot is unused. Any other unused index is refused.
		if (GetSlotCount() - 1 == index)
		{
			return true;
		}
		if (GetUsedCount() + 1 != index && !IsSlotUsed(index))
		{
			return false;
		}
		return true;
	}

	public override IStreamObject[] GetSlots()
	{
		IStreamObject[] array = new IStreamObject[5];
		array[0] = PdfObjectFactory.CreateNumber(GetSlotCount());
		array[1] = PdfObjectFactory.CreateNumber(GetUsedCount());
		array[2] = PdfObjectFactory.CreateRealNumber(range.X);
		array[3] = PdfObjectFactory.CreateRealNumber(range.Y);
		array[4] = PdfObjectFactory.CreateRealNumber(range.Z);
		return array;
	}

	/// <summary>
	/// Records the index in fxns when it is the last slot, and in fxnt when it is one past the used
	/// count.
	/// </summary>
	protected override void __n19064f215bece4d9487c1cfe(int index, Vector3D value)
	{
		if (GetSlotCount() - 1 == index)
		{
			fxns = index;
		}
		if (GetUsedCount() + 1 == index)
		{
			fxnt = index;
		}
	}
}
