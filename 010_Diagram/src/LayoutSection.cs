/// <summary>
/// Text node preset with byte 2, a string-table name and the constant 16400.
/// </summary>
internal sealed class LayoutSection : TextNodeBase
	{
		public LayoutSection()
			: base((byte)2, StringTable.GetString2(-231448262), 16400u)
		{
		}
	}
