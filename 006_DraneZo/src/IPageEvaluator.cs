/*
 * Evaluates a Page under document settings, producing an EvaluationResult.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IPageEvaluator
{
	EvaluationResult Evaluate(IDocumentSettings settings, Page page);
}

#pragma warning restore 1591
