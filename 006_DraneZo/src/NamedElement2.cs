/// <summary>
/// Base for elements whose Source is fixed at construction and whose name is set by subclasses
/// through SetName. ToString returns the name, falling back to the default object string when the
/// name is null or empty.
/// </summary>
internal abstract class NamedElement2
{
    private string name;

    protected NamedElement2(Context2 source)
    {
        Source = source;
    }

    public virtual string Name
    {
        get { return name; }
    }

    protected virtual void SetName(string value)
    {
        name = value;
    }

    public Context2 Source { get; private set; }

    public override string ToString()
    {
        if (string.IsNullOrEmpty(Name))
        {
            return base.ToString();
        }
        return Name;
    }

    internal class ValueHolder<T>
    {
        protected T value;

        internal ValueHolder(T value)
        {
            this.value = value;
        }
    }
}
