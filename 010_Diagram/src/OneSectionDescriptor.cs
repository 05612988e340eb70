/*
 * Preset TextNodeBase that passes 1, a fixed string and 16612 to its base.
 */
using Aspose.Diagram;
internal sealed class OneSectionDescriptor : TextNodeBase
{
	public OneSectionDescriptor() : base(1, StringTable.GetString2(-231421824), 16612)
	{
	}
}
