/*
 * A disposable target that gives an IRenderFiller for an evaluator and a content source.
 */
using System;

internal interface IRuleTarget : IDisposable
{
    IRenderFiller MatchRule(IFormulaEvaluator evaluator, ContentSource2 source);
}
