/*
 * Mismatched-token error that also exposes the token found. ToString leaves out the expected part
 * when the expected type is 0, giving for example UnwantedTokenException(found=x) as against
 * UnwantedTokenException(found=x, expected 5).
 */
using System;
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	internal class UnwantedTokenError: MismatchedTokenError {
		public UnwantedTokenError() : base() {
		}


		public UnwantedTokenError(int expected,  IInputStream input) : base(expected, input)
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		public IToken GetFoundToken() {
			return currentToken;
		}

		public override String ToString() {
			String with = ", expected " + GetExpectedType();
			if (GetExpectedType()==0) {
				with = "";
			}
			// With no current token, the found part is printed empty.
			if ( currentToken==null ) {
				return "UnwantedTokenException(found="+with+")";
			}
			return "UnwantedTokenException(found="+currentToken.imethod_10()+with+")";
		}
	}
}
