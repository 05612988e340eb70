/// <summary>
/// Resolution stages numbered in order from Unlinked at zero to Evaluated at five, with a separate
/// asynchronous evaluating stage.
/// </summary>
internal enum ResolveState : int
{
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}
