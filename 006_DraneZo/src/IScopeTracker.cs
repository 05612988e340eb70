/// <summary>
/// Records named scopes as they are entered and left.
/// </summary>
internal interface IScopeTracker
{
    void Enter(string name);
    void Leave(string name);
}
