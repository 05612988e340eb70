/*
 * A record that BaseRecord parses from bytes at an offset. Its only addition is a fixed section
 * name taken from StringTable.
 */
using System.Runtime.CompilerServices;

internal sealed class SectionNameRecord : BaseRecord
{
	[SpecialName]
	protected override string GetSectionName()
	{
		return StringTable.GetString2(-231456336);
	}

	public SectionNameRecord(byte[] data, int offset, ShapeTextResolver resolver)
		: base(data, offset, resolver)
	{
	}
}
