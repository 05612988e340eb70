/*
 * Tree-node form of a mismatch error; its only constructor passes no input, and ExpectedType must
 * be assigned after construction or it stays 0.
 */
using System;
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	internal class MismatchedTreeNodeError : RecognitionError {
		public int ExpectedType;

        public MismatchedTreeNodeError()
        {
		}

		public override String ToString() {

			return "MismatchedTreeNodeException("
				+ GetUnexpectedType()
				+ "!=" + ExpectedType + ")";
		}
	}
}
