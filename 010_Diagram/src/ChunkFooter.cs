/*
 * Text node built with fixed base arguments, whose GetOpacity override always returns 122.
 */
using Aspose.Diagram;

internal sealed class ChunkFooter : TextNodeBase
{
	// Constructors
	public ChunkFooter()
		: base(3, StringTable.GetString2(-231447596), 16547)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOpacity()
	{
		return 122;
	}
}
