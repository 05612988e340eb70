/*
 * Recognition error recording an expected type; the input overload fills position data through
 * RecognitionError.
 */
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	internal class NoViableAltError : RecognitionError {
		public int ExpectedType;

		public NoViableAltError() : base() {
		}

		public NoViableAltError(int expectedType,  IInputStream input) : base(input)
		{
			this.ExpectedType = expectedType;
		}
	}
}
