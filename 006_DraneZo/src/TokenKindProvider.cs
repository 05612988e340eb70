/*
 * Parser variant whose level is always ParserBase.TokenLevel.
 */
using System;

internal class TokenKindProvider : ParserBase
{
	public override Int32 GetLevel()
	{
		return ParserBase.TokenLevel;
	}
}
