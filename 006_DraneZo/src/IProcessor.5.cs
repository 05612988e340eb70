/// <summary>
/// Declares a Begin and End pair.
/// </summary>
internal interface IProcessor
{
    void Begin();

    void End();
}
