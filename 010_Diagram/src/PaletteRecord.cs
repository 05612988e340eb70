/*
 * Labeled int token fixed to 1, a StringTable label and code 1073741957; its TypeCode is always
 * 122.
 */
using System.Runtime.CompilerServices;

internal sealed class PaletteRecord : LabeledIntToken
{
	public PaletteRecord() : base(1, StringTable.GetString2(-231448067), 1073741957)
	{
	}
	[SpecialName]
	protected override byte TypeCode()
	{
			return 122;
	}
}
