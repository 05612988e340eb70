/*
 * Evaluates a resource group under settings; error text comes back through an out parameter.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IScriptEvaluator
{
	EvaluationResult Evaluate(IResourceGroup group, IDocumentSettings settings, bool strict, bool silent, out string error);
}
#pragma warning restore 1591
