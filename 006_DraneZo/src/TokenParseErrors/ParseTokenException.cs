/*
 * Exception holding a LexicalToken; its message quotes method_0(), so a value "}" gives "Invalid
 * token '}'."
 */
using System;

namespace TokenParseErrors
{
	internal class ParseTokenException : Exception
	{
		private readonly LexicalToken token;

		public LexicalToken Token()
		{
			return token;
		}

		public ParseTokenException(LexicalToken lexicalToken)
			: base($"Invalid token '{lexicalToken.method_0()}'.")
		{
			token = lexicalToken;
		}
	}
}
