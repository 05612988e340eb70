/*
 * Preset LabeledIntToken that passes 0, a fixed string and 1073741900 to its base.
 */
using Aspose.Diagram;
internal sealed class ZeroSectionDescriptor : LabeledIntToken
{
	public ZeroSectionDescriptor() : base(0, StringTable.GetString2(-231447875), 1073741900)
	{
	}
}
