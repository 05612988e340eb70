/*
 * FormattedRecord with a fixed string-table format template; constructor arguments go straight to
 * the base.
 */
using System;
internal sealed class NamedBlockReader : FormattedRecord
{
	public NamedBlockReader(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver)
	{
	}
	protected override String GetFormatTemplate()
	{
		return StringTable.GetString2(-231442301);
	}
}
