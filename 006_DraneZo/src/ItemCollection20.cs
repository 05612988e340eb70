/*
 * Merges the outlines of several items into one outline that is built once and then cached.
 * GetSource is the core. A first pass over GetItems sums point and index counts to size the
 * arrays. A second pass copies each item's points, transformed by that item's matrix, and shifts
 * its indices by the points already written. A lock with a double-checked flag keeps concurrent
 * callers from building the outline twice. Clone copies the item list and the flag, while
 * Duplicate yields a plain ShapeContainer with only segments and placement.
 */
using System.Threading;

internal sealed class ItemCollection20 : ShapeContainer
{
	private ItemList4 items = new ItemList4();

	/// <summary>
	/// Once true, GetSource returns the stored source without touching the lock or merging again.
	/// </summary>
	private bool isComputed;

	private object syncRoot = new object();

	internal ItemCollection20()
	{
	}

	/// <summary>
	/// Returns a base ShapeContainer, so the item list and the merged-outline cache are not carried
	/// into the copy.
	/// </summary>
	internal ShapeContainer Duplicate()
	{
		ICloneableVector val = default(ICloneableVector);
		ShapeContainer val2 = new ShapeContainer();
		foreach (ICloneableVector item in GetGeometry().GetSegments())
		{
			val = item;
			val2.GetGeometry().GetSegments().Add(val);
		}
		val2.SetLeft(GetLeft());
		val2.SetTop(GetTop());
		val2.SetBounds(GetBounds());
		val2.SetZOrder(GetZOrder());
		val2.SetOffsetX(GetOffsetX());
		val2.SetOffsetY(GetOffsetY());
		return val2;
	}

	public ItemList4 GetItems()
	{
		return items;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override DefaultFactory GetSource()
	{
		if (!isComputed)
		{
			object obj = syncRoot;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Checked again inside the lock because another thread may have finished the merge
				// while this one waited.
				if (!isComputed)
				{
					// First pass only counts, so every merged array can be allocated once at its
					// final size.
					int num = 0;
					int num2 = 0;
					foreach (OperandInstruction item in GetItems())
					{
						OperandInstruction current = item;
						num += ((OutlineData)current.GetTarget().GetSource()).PointCount;
						num2 += ((OutlineData)current.GetTarget().GetSource()).IndexCount;
					}
					// The merged PointCount and IndexCount act as running write offsets and are
					// advanced only after each item has been copied.
					OutlineData val = OutlineData.Create();
					val.XCoordinates = new double[num];
					val.YCoordinates = new double[num];
					val.PointTypes = new byte[num];
					val.PrimaryFlags = new bool[num];
					val.SecondaryFlags = new bool[num];
					val.Indices = new ushort[num2];
					foreach (OperandInstruction item2 in GetItems())
					{
						AffineMatrix6 val2 = item2.GetContext();
						OutlineData val3 = (OutlineData)item2.GetTarget().GetSource();
						for (int i = 0; i < val3.PointCount; i++)
						{
							val2.Transform(val3.XCoordinates[i], val3.YCoordinates[i], out var d, out var d2);
							val.XCoordinates[i + val.PointCount] = d;
							val.YCoordinates[i + val.PointCount] = d2;
							val.PointTypes[i + val.PointCount] = val3.PointTypes[i];
							val.PrimaryFlags[i + val.PointCount] = val3.PrimaryFlags[i];
							val.SecondaryFlags[i + val.PointCount] = val3.SecondaryFlags[i];
						}
						for (int j = 0; j < val3.Indices.Length; j++)
						{
							// Indices are rebased onto the merged point array, e.g. if earlier
							// items wrote 4 points, this item's index 2 is stored as 6.
							val.Indices[j + val.IndexCount] = (ushort)(val.PointCount + val3.Indices[j]);
						}
						val.PointCount += val3.PointCount;
						val.IndexCount += val3.IndexCount;
					}
					source = val;
					isComputed = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}
		return source;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override void SetSource(DefaultFactory value)
	{
		// Stores the value directly; while isComputed is false, the next GetSource call overwrites
		// it with a fresh merge.
		source = value;
	}

	internal override ShapeContainer CreateInstance()
	{
		return new ItemCollection20();
	}

	public override object Clone()
	{
		ItemCollection20 val = base.Clone() as ItemCollection20;
		ItemCollection20 obj = val;
		foreach (OperandInstruction item in items)
		{
			OperandInstruction current = item;
			// The clone's list receives the same OperandInstruction references, not copies.
			obj.items.Add(current);
		}
		val.isComputed = isComputed;
		return val;
	}
}
