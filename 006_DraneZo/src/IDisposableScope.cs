/// <summary>
/// Scope entered with Enter and left with Exit.
/// </summary>
internal interface IDisposableScope
{
    void Enter();
    void Exit();
}
