/// <summary>
/// An abstract value record that redeclares Name, Bind, Lookup and ToString as abstract, so
/// subclasses must supply all four.
/// </summary>
internal abstract class ScalarNode : ValueRecordBase {
    public abstract override string Name();
    public abstract override void Bind(IRenderSurface surface);
    public abstract override int Lookup(string key);
    public abstract override string ToString();
}
