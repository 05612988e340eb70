/*
 * Fixed token type that passes 2, the label BSE and 1073741945 to LabeledIntToken.
 */
using System.Security.Authentication;

internal sealed class LineRecordType : LabeledIntToken
{
	public LineRecordType() : base(2, "BSE", 1073741945)
	{
	}
}
