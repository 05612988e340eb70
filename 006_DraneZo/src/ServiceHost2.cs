internal sealed partial class ServiceHost2 : INodeContainer
{
    private static ServiceHost2 instance;

    private readonly DocumentRegistry registry;

    private readonly ITextRange2 range;

    private readonly IPropertyBag properties;

    public ServiceHost2(ITextReader reader)
    {
        // The registry must exist before the dispatch queue, which is built over it and this host.
        registry = new DocumentRegistry(this, reader);
        range = new DispatchQueue(registry, (INodeContainer)this);
        properties = PdfObjectFactory.CreatePropertyBag();
    }

    private static readonly object instanceLock = new object();

    public static ServiceHost2 GetInstance()
    {
        // The outer test skips the lock once the instance exists. The inner test stops a thread
        // that waited on the lock from building a second instance.
        if (instance == null)
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new ServiceHost2();
                }
            }
        }
        return instance;
    }

    /// <summary>
    /// Returns this same host, not a copy.
    /// </summary>
    public INodeContainer Clone()
    {
        return this;
    }

    public PageTree GetStyle()
    {
        return registry;
    }

    public string GetName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Security and node queries are handed on to the dispatch queue built in the constructor.
    /// </summary>
    public ISecurityOptions GetSecurity()
    {
        return range.GetSecurity();
    }

    public INamedNodeCollection GetNode()
    {
        return range.GetNode();
    }

    public IPropertyBag GetOwner()
    {
        return properties;
    }
}
