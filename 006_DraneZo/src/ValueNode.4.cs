/// <summary>
/// An abstract CommandBase subclass that declares value naming, data writing, index lookup and
/// ToString abstract again, so every concrete subclass must supply them.
/// </summary>
internal abstract class ValueNode : CommandBase
{
    public abstract override string GetValueName();

    public abstract override void SetValueData(IGraphicsStateWriter2 writer);

    public abstract override int GetIndexOf(string name);

    public abstract override string ToString();
}
