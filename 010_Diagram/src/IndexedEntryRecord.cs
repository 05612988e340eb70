/*
 * Formatted record that addresses an entry by offset in a shape's afoy() list. GetIndexSuffix
 * shows a one-based index when the second operand is 0 or 1, so offset 2 gives "3". WriteToIndex
 * sets the metrics' bottom to the second operand and stores a clone, skipping missing shapes and
 * offsets past the list.
 */
using Aspose.Diagram;

internal sealed class IndexedEntryRecord : FormattedRecord
	{
		public IndexedEntryRecord(byte[] e, int f, ShapeTextResolver i)
			: base(e, f, i)
		{
		}

		protected override string GetFormatTemplate()
		{
			return StringTable.GetString2(-231413585);
		}

		protected override string GetIndexSuffix()
		{
			int num = GetSecondOperand();
			if (num == 0 || num == 1)
			{
				return (GetOffset() + 1).ToString();
			}
			return base.GetIndexSuffix();
		}

		public override void WriteTo(LayoutMetrics2 e)
		{
			WriteToIndex(-1, e);
		}

		public override void WriteToIndex(int e, LayoutMetrics2 f)
		{
			Shape shape = GetOwner().GetShape(e);
			if (shape != null && shape.afoy().Count > GetOffset())
			{
				f.SetBottom(GetSecondOperand());
				shape.afoy()[GetOffset()].adbb((LayoutMetrics2)f.Clone());
			}
		}
	}
