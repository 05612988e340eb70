/// <summary>
/// Contract exposing one parameterless FreeMemory method with no return value.
/// </summary>
internal interface IFreeableMemory
{
    void FreeMemory();
}
