/// <summary>
/// Single-method contract with a parameterless Release call.
/// </summary>
internal interface IReleasable
{
    void Release();
}
