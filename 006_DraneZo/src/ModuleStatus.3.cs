/// <summary>
/// Module stages numbered upward from unlinked through linking and evaluation, including async
/// evaluation, to evaluated.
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
