/// <summary>
/// Declares a handler that reacts to an event, given an EvalStack.
/// </summary>
internal interface IFormEventHandler
{
    void OnEvent(EvalStack stack);
}
