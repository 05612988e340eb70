/// <summary>
/// Pushes the evaluation stack's current count onto that same stack and always reports a match.
/// </summary>
[System.Serializable]
internal sealed class DuplicateOperator : NodeRegistry
{
  public override string GetName()
  {
    return StringTable5.Lookup(-844727890);
  }

  public override bool Matches(EvalStack param)
  {
    param.Push(param.Count());
    return true;
  }
}
