/*
 * A LabeledIntToken built with fixed arguments 0, a string-table label and 1073741843.
 */
using System.Drawing.Imaging;

internal sealed class ZeroTagRecord : LabeledIntToken
{
	public ZeroTagRecord() : base(0, StringTable.GetString2(-231448207), 1073741843)
	{
	}
}
