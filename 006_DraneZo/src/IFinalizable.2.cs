/// <summary>
/// Single Finish method with no arguments and no result.
/// </summary>
internal interface IFinalizable
{
    void Finish();
}
