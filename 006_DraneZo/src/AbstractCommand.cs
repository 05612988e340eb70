/// <summary>
/// Abstract command with a pair of parameterless methods, Execute and Undo, neither of which
/// returns a value.
/// </summary>
internal abstract class AbstractCommand
{
    public abstract void Execute();
    public abstract void Undo();
}
