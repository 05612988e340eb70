/// <summary>
/// Factory that builds either a converter element or a reader from the same bxc source and
/// DocumentNode2 pair. It also resolves event listeners for a script target, either by name or by
/// an object value.
/// </summary>
internal interface IConverterFactory {
    ContainerElement CreateConverter(bxc source, DocumentNode2 node);
    sae CreateReader(bxc source, DocumentNode2 node);
    IEventListener Resolve(ScriptEventTarget target, string name);
    IEventListener ResolveObject(ScriptEventTarget target, object value);
}
