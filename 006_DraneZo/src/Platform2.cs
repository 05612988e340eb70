/// <summary>
/// Holds one process-wide instance, created by the static constructor, carrying three service
/// objects with default implementations. The font catalog and document serializer can be replaced
/// through setters, which accept any value without checks, while the config provider is fixed at
/// construction.
/// </summary>
internal sealed class Platform2
{
	private static Platform2 _instance;

	private IResourceProvider _fontCatalog;

	private IXmlSource _documentSerializer;

	private readonly IPathProvider _configProvider;

	static Platform2()
	{
		_instance = new Platform2();
	}

	private Platform2()
	{
		_fontCatalog = new StorageHost();
		_documentSerializer = new DefaultFactory3();
		_configProvider = new HandlerFactory();
	}

	public static Platform2 GetInstance()
	{
		return _instance;
	}

	public IResourceProvider GetFontCatalog()
	{
		return _fontCatalog;
	}

	public void SetFontCatalog(IResourceProvider catalog)
	{
		_fontCatalog = catalog;
	}

	public IXmlSource GetDocumentSerializer()
	{
		return _documentSerializer;
	}

	public void SetDocumentSerializer(IXmlSource serializer)
	{
		_documentSerializer = serializer;
	}

	public IPathProvider GetConfigProvider()
	{
		return _configProvider;
	}
}
