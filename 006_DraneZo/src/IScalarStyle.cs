/// <summary>
/// Style node with an explicit flag that can be set and read, plus a Reset call.
/// </summary>
internal interface IScalarStyle : IStyleNode
{
    void SetExplicit(bool value);
    bool IsExplicit();
    void Reset();
}
