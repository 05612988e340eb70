/// <summary>
/// Coded record whose GetCode2 always returns 6; both constructors pass their arguments straight to
/// the base.
/// </summary>
internal sealed class SectionRecord4 : CodedRecord
	{
		public SectionRecord4(byte[] e, int f, ShapeSheetLookup i)
			: base(e, f, i)
		{
		}

		public SectionRecord4(int e, ShapeSheetLookup f)
			: base(e, f)
		{
		}

		protected override int GetCode2()
		{
			return 6;
		}
	}
