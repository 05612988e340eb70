/// <summary>
/// Single Release method with no arguments and no result.
/// </summary>
internal interface IReleasable
{
    void Release();
}
