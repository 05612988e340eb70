/*
 * Preset LabeledIntToken that passes 2, a fixed string and 1073741928 to its base.
 */
using Aspose.Diagram;
internal sealed class TwoSectionDescriptor : LabeledIntToken
{
	public TwoSectionDescriptor() : base(2, StringTable.GetString2(-231465319), 1073741928)
	{
	}
}
