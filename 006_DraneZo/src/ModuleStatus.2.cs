/// <summary>
/// Six lifecycle states, from Unlinked at zero to Evaluated at five.
/// </summary>
internal enum ModuleStatus : int
{
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}
