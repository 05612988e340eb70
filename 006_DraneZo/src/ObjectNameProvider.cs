/// <summary>
/// Reports its object name as a fixed entry looked up from StringTable5.
/// </summary>
internal sealed class ObjectNameProvider : PathParameterizedState
{
    public override string ObjectName()
    {
        return StringTable5.Lookup(-844224260);
    }
}
