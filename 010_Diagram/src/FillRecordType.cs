/*
 * Fixed node type that passes 1, the name DgContainer and 16476 to TextNodeBase.
 */
using System.Security.Authentication;

internal sealed class FillRecordType : TextNodeBase
{
	public FillRecordType() : base(1, "DgContainer", 16476)
	{
	}
}
