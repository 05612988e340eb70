/*
 * Recognition error for a predicate that failed, recording the rule and the predicate text;
 * ToString prints both, e.g. FailedPredicateException(expr,{x>0}?).
 */
using System;
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	internal class FailedPredicateError : RecognitionError {
		public String Rule;
		public String Predicate;

		public FailedPredicateError() : base() {
		}

		public FailedPredicateError( IInputStream input,  String rule,  String predicate) : base(input)
		{
			this.Rule = rule;
			this.Predicate = predicate;
		}

		public override String ToString() {
			return "FailedPredicateException("+Rule+",{"+Predicate+"}?)";
		}
	}
}
