/*
 * Evaluates from a result provider, a target Type and a scope; the next parameter has this same
 * interface type, so evaluators can chain.
 */
using System;

internal interface IExpressionEvaluator
{
	object Evaluate(IResultProvider provider, Type resultType, EvaluationScope scope, IExpressionEvaluator next);
}
