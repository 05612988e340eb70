/// <summary>
/// Object properties indexed by name, settable owner and finalizer, and accessors for bindings, map
/// and policy.
/// </summary>
internal interface IPropertyContainer
{
    object this [string name] { get; set; }

    glu GetOwner();

    void SetOwner(glu owner);

    bht GetBindings();

    iom GetMap();

    DocumentFinalizer GetFinalizer();

    void SetFinalizer(DocumentFinalizer finalizer);

    hpq GetPolicy();
}
