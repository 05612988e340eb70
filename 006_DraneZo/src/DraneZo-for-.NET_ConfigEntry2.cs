/*
 * Wraps one resource of a StreamPackage as an entry whose content lives in a SizedElement root. A
 * constructor either creates a blank root, shares or copies a root from another entry, or finds
 * the resource in the package. The package path records the resolved path and its directory, loads
 * manifest items into the registry and runs LoadResource, and Load later parses the stream into
 * the root once. The naming overrides key a registry value on width and height. Reset releases the
 * stream, the namespaces and the root.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed class ConfigEntry2 : ResourceLoader10
{
	private string sourcePath;

	private string resourcePath;

	private Stream stream;

	private string directory;

	private readonly ResourceRegistry4 registry;

	private readonly XmlNamespaceRegistry namespaces;

	/// <summary>
	/// Guards Load: every constructor that builds the root directly sets this to true, so only the
	/// package constructor leaves XML to be parsed later.
	/// </summary>
	private bool loaded = false;

	private ConfigEntry2(ResourceRegistry4 registry, XmlNamespaceRegistry namespaces)
	{
		this.registry = registry;
		this.namespaces = namespaces;
	}

	internal ConfigEntry2(ResourceRegistry4 registry)
		: this(registry, new XmlNamespaceRegistry())
	{
		// A blank entry with fixed default dimensions, so nothing is read from a stream and Load
		// returns at once.
		base.rootElement = new SizedElement(this, this.registry, 793.7f, 1122.52f, StringDecoder2.GetString(1580696624));
		loaded = true;
	}

	internal ConfigEntry2(ResourceRegistry4 registry, SizedElement element)
	{
		loaded = false;
		this.registry = registry;
		// If the element already belongs to this registry, it and its owner's namespace registry
		// are shared; otherwise the element is copied into a new SizedElement with a fresh
		// namespace registry.
		base.rootElement = ((this.registry == element.context3) ? element : new SizedElement(this, this.registry, element));
		if (this.registry == element.context3)
		{
			namespaces = element.GetOwner().namespaces;
		}
		else
		{
			namespaces = new XmlNamespaceRegistry();
		}
		loaded = true;
	}

	internal ConfigEntry2(string sourcePath, StreamPackage package, string basePath, ResourceRegistry4 registry)
		: this(registry, new XmlNamespaceRegistry())
	{
		this.sourcePath = sourcePath;
		resourcePath = SvgParser.ResolvePath(this.sourcePath);
		OpenStream(package, basePath);
		// The directory is the text before the last backslash, or before the last slash if there
		// is none: "a/b/c.xml" gives "a/b", and a bare "c.xml" gives an empty string.
		int num = resourcePath.LastIndexOf('\\');
		if (num == -1)
		{
			num = resourcePath.LastIndexOf('/');
		}
		directory = ((num == -1) ? string.Empty : resourcePath.Substring(0, num));
		// Manifest items are loaded under the path OpenStream finally settled on, before the root
		// element is created and LoadResource runs.
		this.registry.LoadManifestItems(package.GetItems()[resourcePath]);
		base.rootElement = new SizedElement(this, this.registry);
		LoadResource(package, package.FindItem(resourcePath), this.registry);
	}

	/// <summary>
	/// Uses the resolved path as stored in the package when it exists and its stream is non-empty;
	/// otherwise it prefixes the directory of basePath, with backslashes turned into slashes, and
	/// resolves again. The loop looks only at the first item whose archive path contains the marker
	/// string.
	/// </summary>
	private void OpenStream(StreamPackage package, string basePath)
	{
		resourcePath = SvgParser.ResolvePath(sourcePath);
		if (package.GetItems().Contains(resourcePath))
		{
			stream = package.ResolveStream(resourcePath, null);
			if (stream.Length != 0L)
			{
				return;
			}
		}
		foreach (ResourceEntry5 item in package.GetItems())
		{
			if (!item.GetArchivePath().Contains(StringDecoder2.GetString(1581241059)))
			{
				continue;
			}
			resourcePath = Path.GetDirectoryName(basePath).Replace('\\', '/') + resourcePath;
			stream = package.ResolveStream(resourcePath, null);
			if (stream.Length != 0L)
			{
				return;
			}
			break;
		}
		resourcePath = Path.GetDirectoryName(basePath).Replace('\\', '/') + resourcePath;
		stream = package.ResolveStream(resourcePath, null);
	}

	/// <summary>
	/// Parses the stream once; with skipContent the XML is still read and the stream closed, but
	/// the root element stays unfilled. Because the stream is nulled, a repeat call depends on the
	/// loaded flag to return early.
	/// </summary>
	internal void Load(bool skipContent)
	{
		if (loaded)
		{
			return;
		}
		XmlDocument xmlDocument = new XmlDocument();
		SvgParser.AppendXmlDeclaration(xmlDocument);
		xmlDocument.Load(stream);
		if (!skipContent)
		{
			base.rootElement.LoadFromXml(xmlDocument.DocumentElement);
		}
		loaded = true;
		stream.Dispose();
		stream = null;
	}

	internal string GetDirectory()
	{
		return directory;
	}

	internal string GetSourcePath()
	{
		return sourcePath;
	}

	internal void SetSourcePath(string path)
	{
		sourcePath = path;
	}

	internal string GetResourcePath()
	{
		return resourcePath;
	}

	internal SizedElement GetPageContext()
	{
		return base.rootElement;
	}

	internal void Accept(ContentVisitorBase visitor)
	{
		// The root is visited between the enter and leave callbacks for this entry, so visitors
		// see its contents nested inside it.
		visitor.OnEnterBlock(this);
		rootElement.AcceptVisitor(visitor);
		visitor.OnLeaveBlock(this);
	}

	internal override EntryCollection2 ReadResource(string name, Stream data)
	{
		return new ComponentCollection(name, data);
	}

	internal override string ComputeName(ResourceRegistry4 context, EntryCollection2 entries)
	{
		// The current stack key is spliced into the format text, and the other stack key fills its
		// placeholder, so the name depends on both registry stacks at call time.
		string format = StringDecoder2.GetString(1581241059) + context.GetCurrentStack().Key.ToString() + StringDecoder2.GetString(1581240973);
		return string.Format(format, context.GetCurrentOtherStack().Key);
	}

	internal override string LookupName(ResourceRegistry4 context)
	{
		return context.GetExtraValue(string.Format(StringDecoder2.GetString(1580699451), GetWidth(), GetHeight()));
	}

	/// <summary>
	/// Records the computed name under the size key that LookupName reads, so a later lookup for
	/// any entry of the same size returns this name.
	/// </summary>
	internal override string GenerateName(ResourceRegistry4 context)
	{
		string text = ComputeName(context, null);
		context.AddExtraValue(string.Format(StringDecoder2.GetString(1580699451), GetWidth(), GetHeight()), text);
		return text;
	}

	internal override EntryCollection2 CreateResource(ResourceRegistry4 context, ResourceEntry5 entry)
	{
		EntryCollection2 collection = ApplyThumbnailSize(new ComponentCollection(Array.Empty<IDescribable>()), new SizeF(GetWidth(), GetHeight()));
		// The default style rule is added only when the attributes lack that key.
		if (!attributes.ContainsKey(StringDecoder2.GetString(1580242471)))
		{
			collection.AddRange(new IRenderable[1] { new StyleElement(new StyleSheet.Rule[1] { StyleSheet.Rules.Default }) });
		}
		return collection;
	}

	internal void AddAction(ContextBase context)
	{
		namespaces.Update(context);
	}

	internal XmlNamespaceRegistry GetResources()
	{
		return namespaces;
	}

	internal ConfigEntry2 CloneFor(ResourceRegistry4 target)
	{
		ConfigEntry2 copy = new ConfigEntry2(target, rootElement);
		// The copy shares the root when the target is this registry; for another registry the
		// copied root is marked detached.
		if (target != registry)
		{
			copy.GetPageContext().SetDetached(true);
		}
		return copy;
	}

	internal float GetHeight()
	{
		if (rootElement == null)
		{
			return 0f;
		}
		return rootElement.GetWidth();
	}

	internal float GetWidth()
	{
		if (rootElement == null)
		{
			return 0f;
		}
		return rootElement.GetHeight();
	}

	internal override void Reset()
	{
		// The stream is already null after Load, hence the check. The namespace registry may be
		// shared with the entry this one was built from, and clearing it affects both.
		if (stream != null)
		{
			stream.Dispose();
		}
		namespaces.Clear();
		rootElement.Reset();
		base.Reset();
	}
}
