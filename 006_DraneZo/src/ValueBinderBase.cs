/// <summary>
/// Base binder that produces a value from a binding source and a binding context.
/// </summary>
internal abstract class ValueBinderBase
{
    public abstract object Bind(IBindingSource p0, IBindingContext p1);
}
