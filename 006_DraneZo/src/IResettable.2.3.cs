/// <summary>
/// Single Reset method, returning nothing, for objects that can be reset.
/// </summary>
internal interface IResettable
{
    void Reset();
}
