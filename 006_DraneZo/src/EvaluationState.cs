/// <summary>
/// Stages in ascending numeric order, from unlinked through linking, linked and evaluating to
/// evaluated.
/// </summary>
internal enum EvaluationState : int {
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}
