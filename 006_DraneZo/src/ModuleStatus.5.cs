/// <summary>
/// Module lifecycle stages declared in order, from unlinked through linking and evaluation to
/// evaluated.
/// </summary>
internal enum ModuleStatus {
Unlinked,
Linking,
Linked,
Evaluating,
EvaluatingAsync,
Evaluated
}
