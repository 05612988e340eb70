/// <summary>
/// Stores a name and request context in the base fields name and target. Attach and Detach are
/// empty and change neither.
/// </summary>
internal sealed class NamedValueBinding : BindingBase {
    public NamedValueBinding(string bindingName, RequestContext2 context) {
        name = bindingName;
        target = context;
    }

    public override void Attach(RequestContext2 context) {
    }

    public override void Detach() {
    }
}
