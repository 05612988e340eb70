/*
 * Keeps three name-keyed registries of factories, handlers and resolvers, and uses them to decide
 * how a named resource is produced for a document context. Components register under every name
 * they report, either as instances or by type name through reflection, and the constructor adds
 * two default factories. Resolve, OpenStream and ResolveValue each first use a value already set
 * on the context, then look up the name, and throw NotSupportedException when nothing fits.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ResourceCache4
{
	private Dictionary<string, ProviderBase> factories = new Dictionary<string, ProviderBase>();

	private Dictionary<string, NameFilter3> handlers = new Dictionary<string, NameFilter3>();

	private Dictionary<string, NamedComponentBase> resolvers = new Dictionary<string, NamedComponentBase>();

	/// <summary>
	/// Decides whether Resolve tries the factory before the resolver.
	/// </summary>
	private bool preferDirect;

	public ResourceCache4()
	{
		this.RegisterDefaults();
	}

	public void SetPreferDirect(bool value)
	{
		this.preferDirect = value;
	}

	public bool GetPreferDirect()
	{
		return this.preferDirect;
	}

	/// <summary>
	/// Dictionary.Add throws on a name that is already registered, including names held by the
	/// default factories; names added before the duplicate stay registered.
	/// </summary>
	public void RegisterFactory(ProviderBase factory)
	{
		foreach (string key in factory.GetNames())
		{
			this.factories.Add(key, factory);
		}
	}

	public void RegisterHandler(NameFilter3 handler)
	{
		foreach (string key in handler.GetNames())
		{
			this.handlers.Add(key, handler);
		}
	}

	public void RegisterResolver(NamedComponentBase resolver)
	{
		foreach (string key in resolver.GetSupportedNames())
		{
			this.resolvers.Add(key, resolver);
		}
	}

	/// <summary>
	/// Loads the type by name and calls its parameterless constructor; any failure, such as a
	/// missing type, a wrong type or a duplicate name, surfaces as ArgumentException with the type
	/// name.
	/// </summary>
	public void RegisterFactory(string typeName)
	{
		try
		{
			ProviderBase factory = (ProviderBase)Type.GetType(typeName).GetConstructor(Type.EmptyTypes).Invoke(null);
			this.RegisterFactory(factory);
		}
		catch (Exception)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579535626) + typeName);
		}
	}

	public void RegisterHandler(string typeName)
	{
		try
		{
			NameFilter3 handler = (NameFilter3)Type.GetType(typeName).GetConstructor(Type.EmptyTypes).Invoke(null);
			this.RegisterHandler(handler);
		}
		catch (Exception)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579535626) + typeName);
		}
	}

	public void RegisterResolver(string typeName)
	{
		try
		{
			NamedComponentBase resolver = (NamedComponentBase)Type.GetType(typeName).GetConstructor(Type.EmptyTypes).Invoke(null);
			this.RegisterResolver(resolver);
		}
		catch (Exception)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579535626) + typeName);
		}
	}

	/// <summary>
	/// Unknown names give null rather than an exception.
	/// </summary>
	public ProviderBase GetFactory(string name)
	{
		return (!this.factories.ContainsKey(name)) ? null : this.factories[name];
	}

	public NameFilter3 GetHandler(string name)
	{
		return (!this.handlers.ContainsKey(name)) ? null : this.handlers[name];
	}

	public NamedComponentBase GetResolver(string name)
	{
		return (!this.resolvers.ContainsKey(name)) ? null : this.resolvers[name];
	}

	public IDocumentWriter2 Resolve(DocumentContext2 context, string name)
	{
		IDocumentWriter2 result;
		if (context.GetPageSettings() != null)
		{
			result = ResourceCache4.ToDocumentWriter(context.GetPageSettings());
		}
		else if (context.GetRenderOptions() != null)
		{
			result = context.GetRenderOptions();
		}
		else
		{
			// With preferDirect set, the factory is tried first and the resolver second, otherwise
			// the reverse; if neither gives a writer, the name is unsupported.
			IDocumentWriter2 writer;
			if (this.GetPreferDirect())
			{
				writer = this.CreateFromFactory(context, name);
				if (writer == null)
				{
					writer = this.CreateFromResolver(context, name);
				}
			}
			else
			{
				writer = this.CreateFromResolver(context, name);
				if (writer == null)
				{
					writer = this.CreateFromFactory(context, name);
				}
			}
			if (writer == null)
			{
				throw new NotSupportedException(StringDecoder2.GetString(1579535657) + name);
			}
			result = writer;
		}
		return result;
	}

	private IDocumentWriter2 CreateFromResolver(DocumentContext2 context, string name)
	{
		return (this.GetResolver(name) == null) ? null : ResourceCache4.ToDocumentWriter(this.ResolveValue(context, name));
	}

	private IDocumentWriter2 CreateFromFactory(DocumentContext2 context, string name)
	{
		ProviderBase factory = this.GetFactory(name);
		IDocumentWriter2 result;
		if (factory != null)
		{
			IDocumentWriter2 writer = factory.CreateTarget(context);
			// A visitor from the factory, when there is one, is applied to the new writer before
			// it is returned.
			IVisitorAccept visitor = factory.TryResolve(context);
			if (visitor != null)
			{
				visitor.Accept(writer);
			}
			result = writer;
		}
		else
		{
			result = null;
		}
		return result;
	}

	private static IDocumentWriter2 ToDocumentWriter(IDocumentContext documentContext)
	{
		return null;
	}

	public RenderHostBase OpenStream(DocumentContext2 context, string name, Stream stream)
	{
		if (context.GetFontManager() != null)
		{
			return context.GetFontManager();
		}
		// After a font manager already on the context, a handler reads the stream; otherwise a
		// ResourceLoader6 is returned when the context, a factory or a resolver covers the name.
		NameFilter3 handler = this.GetHandler(name);
		if (handler != null)
		{
			return handler.ReadFrom(context, stream);
		}
		ProviderBase factory = this.GetFactory(name);
		NamedComponentBase resolver = null;
		// LocatedException is thrown only when the context has neither render options nor page
		// settings, no stream was given, and the factory is available, or, with no factory, the
		// resolver is enabled.
		bool flag = context.GetRenderOptions() == null && context.GetPageSettings() == null;
		if (factory == null)
		{
			// The resolver is consulted only when no factory has the name.
			resolver = this.GetResolver(name);
			if (resolver != null)
			{
				flag &= (stream == null && resolver.IsEnabled());
			}
		}
		else
		{
			flag &= (stream == null && factory.IsAvailable());
		}
		if (context.GetRenderOptions() != null || factory != null || context.GetPageSettings() != null || resolver != null)
		{
			if (flag)
			{
				throw new LocatedException(StringDecoder2.GetString(1579535830));
			}
			return new ResourceLoader6(context, name, stream);
		}
		throw new NotSupportedException(StringDecoder2.GetString(1579535858) + name + StringDecoder2.GetString(1579535789));
	}

	public IDocumentContext ResolveValue(DocumentContext2 context, string name)
	{
		IDocumentContext result;
		if (context.GetPageSettings() != null)
		{
			result = context.GetPageSettings();
		}
		else
		{
			NamedComponentBase resolver = this.GetResolver(name);
			if (resolver == null)
			{
				throw new NotSupportedException(StringDecoder2.GetString(1579535363) + name);
			}
			// The resolver builds the context, which is subscribed to its own sink when one
			// exists, and the result is wrapped in a RevisionTracker together with the caller's
			// context.
			IDocumentContext documentContext = resolver.__nddbe2414ddad449059c1264d(context);
			IEventSink3 sink = documentContext.GetSink();
			if (sink != null)
			{
				sink.Subscribe(documentContext);
			}
			result = new RevisionTracker(documentContext, context);
		}
		return result;
	}

	/// <summary>
	/// Names from all three maps, sorted; a name registered in more than one map appears once per
	/// map.
	/// </summary>
	public string[] GetAllNames()
	{
		List<string> list = new List<string>();
		foreach (string item in this.factories.Keys)
		{
			list.Add(item);
		}
		foreach (string item2 in this.handlers.Keys)
		{
			list.Add(item2);
		}
		foreach (string item3 in this.resolvers.Keys)
		{
			list.Add(item3);
		}
		list.Sort();
		return list.ToArray();
	}

	private void RegisterDefaults()
	{
		this.RegisterFactory(new RendererFactory2());
		this.RegisterFactory(new DeclarationHandler());
	}
}
