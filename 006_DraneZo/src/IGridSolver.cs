/*
 * Computes an int[][] grid from an input, a pattern and options, with an overload that takes a
 * limit, and exposes a solved flag.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IGridSolver
{
  bool IsSolved();

  int[][] Solve(ICharSequence input, string pattern, string options, int limit);

  int[][] Solve(ICharSequence input, string pattern, string options);
}
