/*
 * Recognition error for input outside an expected set. ToString pairs the unexpected type from
 * RecognitionError with ExpectedSet; after the parameterless constructor ExpectedSet is null and
 * prints as empty.
 */
using System;
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	internal class MismatchedSetError : RecognitionError {
		public TokenSet ExpectedSet;

		public MismatchedSetError() : base() {
		}

		public MismatchedSetError(TokenSet expectedSet,  IInputStream input) : base(input) {
			this.ExpectedSet = expectedSet;
		}
		
		public override String ToString() {
			return "MismatchedSetException("
				+ GetUnexpectedType()
				+ "!="
				+ ExpectedSet
				+ ")";
		}
	}
}
