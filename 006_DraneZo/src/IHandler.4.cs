/// <summary>
/// Handler that acts on an EvalStack.
/// </summary>
internal interface IHandler
{
    void Handle(EvalStack stack);
}
