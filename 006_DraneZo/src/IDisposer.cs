/// <summary>
/// Defines one parameterless Release call.
/// </summary>
internal interface IDisposer
{
    void Release();
}
