/// <summary>
/// Two-step page lifecycle made of parameterless Flush and Release calls.
/// </summary>
internal interface IPageLifecycle
{
    void Flush();
    void Release();
}
