/*
 * Supplies a RuleSet and a function mapping any object to a sequence of strings.
 */
using System;
using System.Collections.Generic;

internal interface ITextFilter {
    RuleSet GetRules();
    Func<object, System.Collections.Generic.IEnumerable<string>> GetMatcher();
}
