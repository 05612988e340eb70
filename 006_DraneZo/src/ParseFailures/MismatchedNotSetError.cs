/*
 * Variant of MismatchedSetError whose ToString has the same shape under another name; its only
 * constructor leaves ExpectedSet unset.
 */
using System;
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	internal class MismatchedNotSetError: MismatchedSetError {

        public MismatchedNotSetError() {
        }

        public override String ToString() {
			return "MismatchedNotSetException("
				+ GetUnexpectedType()
				+ "!="
				+ ExpectedSet
				+ ")";
		}
	}
}
