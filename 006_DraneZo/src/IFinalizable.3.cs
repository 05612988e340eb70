/// <summary>
/// Declares one parameterless Finish call for completing work.
/// </summary>
internal interface IFinalizable
{
    void Finish();
}
