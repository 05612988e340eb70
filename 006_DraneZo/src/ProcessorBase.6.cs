/// <summary>
/// Abstract base that requires parameterless begin and end hooks.
/// </summary>
internal abstract class ProcessorBase
{
    public abstract void OnBegin();
    public abstract void OnEnd();
}
