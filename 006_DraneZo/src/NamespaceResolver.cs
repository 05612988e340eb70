internal sealed partial class NamespaceResolver : System.Xml.IXmlNamespaceResolver
{
    private readonly INamespaceResolver resolver;

    public NamespaceResolver(INamespaceResolver dirIR)
    {
        resolver = dirIR;
    }

    public string LookupNamespace(string prefix)
    {
        // A missing inner resolver and an unmapped prefix both go to ThrowHelper.ThrowError14
        // rather than yielding a null namespace.
        if (resolver == null) ThrowHelper.ThrowError14();
        {
            var ior = resolver.lookupNamespaceURI(prefix);
            if (ior == null) ThrowHelper.ThrowError14();
            return ior;
        }
    }
}
