/// <summary>
/// Scope with a depth, a size context and an emptiness check that picks one Node from candidates
/// using an EvalContext.
/// </summary>
internal interface IScopeState
{
    int GetDepth();
    ISizeProvider GetContext();
    Node SelectBest(Node[] candidates, EvalContext context);
    bool IsEmpty();
}
