/*
 * Records the expected token type, and ToString pairs it with the type found, e.g.
 * MismatchedTokenException(7!=12) when 7 was found and 12 expected. UnwantedTokenError derives
 * from it.
 */
using System;
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	/** The next token does not match what was expected */
	internal class MismatchedTokenError : RecognitionError {
        [System.Runtime.CompilerServices.SpecialName]
        public int GetExpectedType()
        {
            return expectedType;
        }
        /// <summary>
        /// Left at 0 by the parameterless constructor; UnwantedTokenError treats 0 as no stated
        /// expectation.
        /// </summary>
        private int expectedType = 0;

		public MismatchedTokenError() : base()
		{
		}

		public MismatchedTokenError(int expected,  IInputStream input) : base(input)
		{
			this.expectedType = expected;
		}

		public override String ToString() {
			return "MismatchedTokenException("
				+ GetUnexpectedType()
				+ "!=" + expectedType + ")";
		}
	}
}
