/// <summary>
/// Module states numbered 0 to 5, running from Unlinked through Linking, Linked, Evaluating and
/// EvaluatingAsync to Evaluated.
/// </summary>
internal enum ModuleStatus
{
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}
