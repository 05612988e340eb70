/// <summary>
/// A container element that adds itself to its document on Enter and removes itself on Exit, each
/// after the base step runs. It reports code 52.
/// </summary>
internal sealed class RegisteredElement : ContainerElement
{
    internal override void Enter()
    {
        base.Enter();
        GetDocument().AddElement(this);
    }

    internal override void Exit()
    {
        base.Exit();
        GetDocument().RemoveElement(this);
    }

    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844678704);
    }

    public override int GetCode()
    {
        return 52;
    }
}
