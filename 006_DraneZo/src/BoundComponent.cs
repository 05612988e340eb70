/// <summary>
/// A component that, during initialization, looks up its SourceBinding in the owner under the key
/// GetKey returns, then registers named handlers on that binding's handler, with CreateHandler
/// supplying their results.
/// </summary>
internal abstract class BoundComponent : ComponentBase
{
    public abstract string GetKey();

    internal override void OnInitialize()
    {
        // The binding is stored before CompleteInitialization, so it is in place once
        // initialization is reported; an entry that is not a SourceBinding throws
        // InvalidCastException here.
        this.binding = (SourceBinding)base.GetOwner()[this.GetKey()];
        base.CompleteInitialization();
    }

    internal Handler GetBindingSource()
    {
        return this.binding.GetHandler();
    }

    protected void RegisterHandler(string name)
    {
        this.GetBindingSource().Register(name, new DelegateCall((IDocumentVisitor2)base.GetOwner(), name, this.GetBindingSource(), new FunctionFactory(this.CreateHandler), this), RegistrationMode.Override);
    }

    protected virtual Result CreateHandler(string name, Result target, Result[] args)
    {
        return base.GetDefaultResult();
    }

    private SourceBinding binding;
}
