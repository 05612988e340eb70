using System.Collections.Generic;

/// <summary>
/// After the base row processing, reads cellCount + 1 boundary values from the reader into a
/// BoundaryList, doubling each value when the format field is 0. When fkze() is true it stores an
/// empty list instead.
/// </summary>
internal sealed class TableRowBoundaries : SettingsBase
{
	internal sealed class BoundaryList
	{
		private readonly List<uint> values;

		public int Length()
		{
			return values.Count;
		}

		public uint GetValue(int index)
		{
			return values[index];
		}

		public void SetValue(int index, uint value)
		{
			values[index] = value;
		}

		public void Add(uint value)
		{
			values.Add(value);
		}

		/// <summary>
		/// The cast is unchecked by default, so -1 is stored as 4294967295.
		/// </summary>
		public void Add(int value)
		{
			values.Add((uint)value);
		}

		/// <summary>
		/// Returns the backing list itself, so edits made through it change this BoundaryList.
		/// </summary>
		public List<uint> ToList()
		{
			return values;
		}

		internal BoundaryList(int capacity)
		{
			values = new List<uint>(capacity);
		}
	}

	private TableRowBoundaries.BoundaryList boundaries;

	internal TableRowBoundaries.BoundaryList Boundaries()
	{
		return boundaries;
	}

	internal override void ProcessRow(BigEndianReader2 reader)
	{
		base.ProcessRow(reader);
		if (!fkze())
		{
			reader.bhfp(fkzh());
			int cellCount = fkzc().dnrk().cjtm().buiu;
			short format = fkzc().dnrk().cjtk().ccuj;
			// The capacity and both loops run to cellCount + 1, so 3 cells read 4 values.
			boundaries = new TableRowBoundaries.BoundaryList(cellCount + 1);
			if (format == 0)
			{
				for (int i = 0; i < cellCount + 1; i++)
				{
					// Format 0 values are doubled: a raw 150 is stored as 300.
					boundaries.Add(reader.bhfe() * 2u);
				}
				return;
			}
			for (int j = 0; j < cellCount + 1; j++)
			{
				boundaries.Add(reader.bhfc());
			}
		}
		else
		{
			// Leaves the list empty; the capacity of 1 only sizes the backing store.
			boundaries = new TableRowBoundaries.BoundaryList(1);
		}
	}
}
