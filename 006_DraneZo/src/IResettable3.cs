/// <summary>
/// Initialize and Release calls, neither taking arguments nor returning results.
/// </summary>
internal interface IResettable3
{
    void Initialize();

    void Release();
}
