/// <summary>
/// Link and evaluation stages numbered 0 to 5, with separate members for synchronous and
/// asynchronous evaluation.
/// </summary>
internal enum LinkState : int
{
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}
