/// <summary>
/// Stages of a linking and evaluation lifecycle, numbered from Unlinked (0) to Evaluated (5).
/// </summary>
internal enum EvaluationState {
  Unlinked = 0,
  Linking = 1,
  Linked = 2,
  Evaluating = 3,
  EvaluatingAsync = 4,
  Evaluated = 5,
}
