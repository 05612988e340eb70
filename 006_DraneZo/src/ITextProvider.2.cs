/// <summary>
/// Abstract text provider that gives a name, a description and a label, and reports whether it is
/// empty.
/// </summary>
internal abstract class ITextProvider
{
    public abstract string GetName();
    public abstract string GetDescription();
    public abstract string GetLabel();
    public abstract bool IsEmpty();
}
