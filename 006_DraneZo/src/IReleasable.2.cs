/// <summary>
/// Release returns nothing, and whether it may be called twice is left to implementers.
/// </summary>
internal interface IReleasable
{
    void Release();
}
