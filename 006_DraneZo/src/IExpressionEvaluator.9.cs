/*
 * Rewrites an ICharSequence using a pattern and a replacement, either directly or guided by an int
 * grid, and reports an enabled flag.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IExpressionEvaluator
{
  bool IsEnabled();

  ICharSequence Evaluate(ICharSequence input, string pattern, string replacement);

  ICharSequence Apply(ICharSequence input, int[][] grid, string pattern, string replacement);
}
