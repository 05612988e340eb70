/*
 * Maps format keys to providers, handlers and factories, each kept in its own dictionary, and uses
 * them to obtain writers, visitors and elements for a source. Each plug-in is stored under every
 * key it reports, and the constructor registers two default providers. Resolve, Open and
 * CreateSource first honour an element, writer or visitor already attached to the source, and only
 * then consult the maps.
 */
using System;
using System.Collections.Generic;
using System.IO;
sealed class ProviderRegistry4
{
	/// <summary>
	/// When true, Resolve tries providers before factories; when false, factories come first.
	/// </summary>
	private bool providersFirst;
	private Dictionary<string, IProvider3> providers = new Dictionary<string, IProvider3>();
	private Dictionary<string, IHandler> handlers = new Dictionary<string, IHandler>();
	private Dictionary<string, IFactory> factories = new Dictionary<string, IFactory>();
	public ProviderRegistry4()
	{
		RegisterDefaults();
	}
	public void SetEnabled(bool enabled)
	{
		providersFirst = enabled;
	}
	public bool IsEnabled()
	{
		return providersFirst;
	}
	public void RegisterProvider(IProvider3 provider)
	{
		string[] keys = provider.GetFormatKeys();
		for (int i = 0; i < keys.Length; i++)
		{
			string key = keys[i];
			// Dictionary.Add throws ArgumentException on a key that is already registered. Keys
			// added before that failure stay registered.
			providers.Add(key, provider);
		}
	}
	public void RegisterHandler(IHandler handler)
	{
		string[] keys = handler.GetFormatKeys();
		for (int i = 0; i < keys.Length; i++)
		{
			string key = keys[i];
			handlers.Add(key, handler);
		}
	}
	public void RegisterFactory(IFactory factory)
	{
		string[] keys = factory.GetFormatKeys();
		for (int i = 0; i < keys.Length; i++)
		{
			string key = keys[i];
			factories.Add(key, factory);
		}
	}
	public void RegisterProviderByType(string typeName)
	{
		IProvider3 provider = default(IProvider3);
		try
		{
			// Any failure is rethrown as ArgumentException without the inner exception: an unknown
			// name that makes Type.GetType return null, a missing parameterless constructor, a
			// failed cast or a duplicate key.
			provider = (IProvider3)Type.GetType(typeName).GetConstructor(Type.EmptyTypes).Invoke(null);
			RegisterProvider(provider);
		}
		catch (Exception)
		{
			throw new ArgumentException("can't create image library " + typeName);
		}
	}
	public void RegisterHandlerByType(string typeName)
	{
		IHandler handler = default(IHandler);
		try
		{
			handler = (IHandler)Type.GetType(typeName).GetConstructor(Type.EmptyTypes).Invoke(null);
			RegisterHandler(handler);
		}
		catch (Exception)
		{
			throw new ArgumentException("can't create image library " + typeName);
		}
	}
	public void RegisterFactoryByType(string typeName)
	{
		IFactory factory = default(IFactory);
		try
		{
			factory = (IFactory)Type.GetType(typeName).GetConstructor(Type.EmptyTypes).Invoke(null);
			RegisterFactory(factory);
		}
		catch (Exception)
		{
			throw new ArgumentException("can't create image library " + typeName);
		}
	}
	public IProvider3 GetProvider(string format)
	{
		// An unknown format gives null rather than throwing, which lets Resolve and Open fall
		// through to the next kind of plug-in.
		if (!providers.ContainsKey(format))
		{
			return null;
		}
		return providers[format];
	}
	public IHandler FindHandler(string format)
	{
		if (!handlers.ContainsKey(format))
		{
			return null;
		}
		return handlers[format];
	}
	public IFactory FindFactory(string format)
	{
		if (!factories.ContainsKey(format))
		{
			return null;
		}
		return factories[format];
	}
	public IDocumentWriter Resolve(ColorValue4 source, string format)
	{
		if (source.GetElement() != null)
		{
			return ToWriter(source.GetElement());
		}
		if (source.GetWriter() != null)
		{
			return source.GetWriter();
		}
		IDocumentWriter writer;
		if (IsEnabled())
		{
			writer = ResolveByProvider(source, format);
			if (writer == null)
			{
				writer = ResolveByFactory(source, format);
			}
		}
		else
		{
			writer = ResolveByFactory(source, format);
			if (writer == null)
			{
				writer = ResolveByProvider(source, format);
			}
		}
		if (writer == null)
		{
			throw new NotSupportedException("image format is not supported " + format);
		}
		return writer;
	}
	private IDocumentWriter ResolveByFactory(ColorValue4 source, string format)
	{
		IFactory factory = FindFactory(format);
		if (factory != null)
		{
			IDocumentElement element = CreateSource(source, format);
			return ToWriter(element);
		}
		return null;
	}
	private IDocumentWriter ResolveByProvider(ColorValue4 source, string format)
	{
		IProvider3 provider = GetProvider(format);
		if (provider != null)
		{
			// The provider's connector, when it returns one, is linked to the new writer before
			// the writer is returned.
			IDocumentWriter writer = provider.CreateWriter(source);
			IHandlerSink sink = provider.GetConnector(source);
			if (sink != null)
			{
				sink.Connect(writer);
			}
			return writer;
		}
		return null;
	}
	private static IDocumentWriter ToWriter(IDocumentElement element)
	{
		return null;
	}
	public NodeVisitor3 Open(ColorValue4 source, string format, Stream stream)
	{
		if (source.GetVisitor() != null)
		{
			return source.GetVisitor();
		}
		IHandler handler = FindHandler(format);
		if (handler != null)
		{
			return handler.CreateVisitor(source, stream);
		}
		IProvider3 provider = GetProvider(format);
		IFactory factory = null;
		// Dummy starts true only when the source has neither writer nor element. It stays true
		// only if the provider, or the factory when no provider exists, needs a stream and none
		// was passed.
		bool dummy = source.GetWriter() == null && source.GetElement() == null;
		if (provider == null)
		{
			factory = FindFactory(format);
			if (factory != null)
			{
				dummy &= stream == null && factory.RequiresStream();
			}
		}
		else
		{
			dummy &= stream == null && provider.RequiresStream();
		}
		// With no provider, no factory and nothing attached to the source, this throw fires before
		// the dummy check.
		if (source.GetWriter() == null && provider == null && source.GetElement() == null && factory == null)
		{
			throw new NotSupportedException("image format is not supported " + format + " ; You should implement custom importer");
		}
		if (dummy)
		{
			throw new UnsupportedException("could not create image, dummy stream");
		}
		return new DocumentProcessor2(source, format, stream);
	}
	public IDocumentElement CreateSource(ColorValue4 source, string format)
	{
		if (source.GetElement() != null)
		{
			return source.GetElement();
		}
		IFactory factory = FindFactory(format);
		if (factory == null)
		{
			throw new NotSupportedException("image format is not supported " + format);
		}
		// The new element is connected to its appender, if it has one, and then wrapped with the
		// source. An element already on the source is returned unwrapped.
		IDocumentElement element = factory.CreateElement(source);
		IElementAppender appender = element.GetConnector();
		if (appender != null)
		{
			appender.Connect(element);
		}
		return new SourceWrapper(element, source);
	}
	public string[] GetKeys()
	{
		List<string> list = new List<string>();
		foreach (string key in providers.Keys)
		{
			list.Add(key);
		}
		foreach (string key in handlers.Keys)
		{
			list.Add(key);
		}
		foreach (string key in factories.Keys)
		{
			list.Add(key);
		}
		// Keys from all three maps are merged, so a format registered in several maps appears once
		// per map. The list is sorted with the default string comparer.
		list.Sort();
		return list.ToArray();
	}
	private void RegisterDefaults()
	{
		RegisterProvider(new DefaultImageProvider());
		RegisterProvider(new SecondaryImageProvider());
	}
}
