/*
 * Exception holding a ParsedToken; its message quotes method_0(), so a value "}" gives "Invalid
 * token '}'."
 */
using System;

namespace TokenErrors
{
	internal class InvalidTokenException : Exception
	{
		private readonly ParsedToken token;

		public ParsedToken Token()
		{
			return token;
		}

		public InvalidTokenException(ParsedToken parsedToken)
			: base($"Invalid token '{parsedToken.method_0()}'.")
		{
			token = parsedToken;
		}
	}
}
