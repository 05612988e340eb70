/// <summary>
/// Forces subclasses of pro to supply a key, brush application, name lookup and a string form by
/// declaring these members abstract again.
/// </summary>
internal abstract class ObjectBase : pro
{
    public abstract override string GetKey();

    public abstract override void Apply(IBrushSettings settings);

    public abstract override int IndexOf(string name);

    public abstract override string ToString();
}
