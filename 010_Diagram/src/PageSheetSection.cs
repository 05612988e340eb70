/// <summary>
/// Labeled token preset with byte 1, a string-table name and the constant 1073741904.
/// </summary>
internal sealed class PageSheetSection : LabeledIntToken
	{
		public PageSheetSection()
			: base((byte)1, StringTable.GetString2(-231447495), 1073741904u)
		{
		}
	}
