/*
 * Text node record fixed to 1, a StringTable label and code 16519; its GetOpacity always returns
 * 122.
 */
using System.Runtime.CompilerServices;

internal sealed class StyleRecord2 : TextNodeBase
{
	public StyleRecord2() : base(1, StringTable.GetString2(-231421332), 16519)
	{
	}
	[SpecialName]
	protected override byte GetOpacity()
	{
			return 122;
	}
}
