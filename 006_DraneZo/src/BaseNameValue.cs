/// <summary>
/// Re-declares the inherited NameValue members and ToString as abstract, so every concrete subclass
/// must implement all four.
/// </summary>
internal abstract class BaseNameValue : NameValue
{
    public abstract override string GetName();
    public abstract override void Apply(ILayoutState state);
    public abstract override int GetIndex(string name);
    public abstract override string ToString();
}
