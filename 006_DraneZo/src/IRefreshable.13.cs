/// <summary>
/// Single-method contract with a parameterless Refresh call.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
