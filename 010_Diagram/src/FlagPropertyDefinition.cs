/*
 * A LabeledIntToken preset with fixed constructor arguments and no other behavior.
 */
using Aspose.Diagram;

internal sealed class FlagPropertyDefinition : LabeledIntToken
{
	public FlagPropertyDefinition() : base(1, StringTable.GetString2(-231447696), 1073741909)
	{
	}
}
