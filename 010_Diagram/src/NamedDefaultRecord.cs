/*
 * Passes three constant constructor arguments to LabeledIntToken and adds nothing else.
 */
using Aspose.Diagram;

internal sealed class NamedDefaultRecord : LabeledIntToken
{
	public NamedDefaultRecord()
		: base(2, StringTable.GetString2(-231465462), 1073741944)
	{
	}
}
