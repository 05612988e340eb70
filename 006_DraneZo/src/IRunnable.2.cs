/// <summary>
/// Pairs a Begin call with an End call.
/// </summary>
internal interface IRunnable
{
    void Begin();

    void End();
}
