/*
 * A LabeledIntToken preset with fixed constructor arguments and no other behavior.
 */
using Aspose.Diagram;

internal sealed class ValuePropertyDefinition : LabeledIntToken
{
	public ValuePropertyDefinition() : base(1, StringTable.GetString2(-231465926), 1073742090)
	{
	}
}
