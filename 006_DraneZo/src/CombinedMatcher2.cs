internal sealed class CombinedMatcher2 : ValueProvider
{
  private ValueProvider first;
  private ValueProvider second;

  private CombinedMatcher2(ValueProvider first, ValueProvider second)
  {
    this.first = first;
    this.second = second;
  }

  /// <summary>
  /// Returns null only when both inputs are null, and a single non-null input is returned
  /// unwrapped, so callers may receive null.
  /// </summary>
  public static ValueProvider Combine(ValueProvider c1, ValueProvider c2)
  {
    if (c1 != null)
    {
      if (c2 == null)
        return c1;
      return (ValueProvider) new CombinedMatcher2(c1, c2);
    }
    return c2 == null ? (ValueProvider) null : c2;
  }

  /// <summary>
  /// A 2 or 3 from the first provider wins without asking the second. The result is 1 whenever
  /// neither provider returns 2 or 3.
  /// </summary>
  public override short GetPriority(TreeNode18 caret)
  {
    short num1 = this.first.GetPriority(caret);
    if (num1 == (short) 2)
      return 2;
    if (num1 == (short) 3)
      return 3;
    short num2 = this.second.GetPriority(caret);
    if (num2 == (short) 2)
      return 2;
    return num2 == (short) 3 ? (short) 3 : (short) 1;
  }
}
