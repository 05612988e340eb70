/// <summary>
/// Combines the document's provisional distance-between-starts value with the start indent of the
/// nearest scope whose host is an ObjectElement, found by walking parent scopes outward from the
/// document scope. Throws EvaluationException when no such ancestor exists, and reports a sort
/// order of zero.
/// </summary>
internal sealed class IndentLayoutCalculator : ExpressionBase
{
  public override int GetSortOrder()
  {
    return 0;
  }

  public override IBlendResult CalculateLayout(IBlendResult[] array, RenderContext5 resources)
  {
    INumericValue2 nr1 = resources.GetDocument().Lookup(PropertyId.PR_PROVISIONAL_DISTANCE_BETWEEN_STARTS).GetNumeric();
    ChainedScope scope = resources.GetDocument();
    for (; scope != null && !(scope.GetHost() is ObjectElement); scope = scope.GetParent())
    {
    }

    if (scope == null)
    {
        throw new EvaluationException(StringTable5.Lookup(-843839215));
    }

    INumericValue2 nr2 = scope.Lookup(PropertyId.PR_START_INDENT).GetNumeric();

    return (IBlendResult)OperatorFactory.Combine(nr1, nr2);
  }
}
