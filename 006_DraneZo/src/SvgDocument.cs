/*
 * Exposes an SVG document to scripts and saves it as plain or compressed SVG. The public Save
 * overloads narrow toward Save(LinkResolverBase, options): strings become Urls relative to the
 * current directory, a Url becomes a FileWriteCommand, and an ImageFormat4 value picks the options
 * type. That overload packs the options, target and document into a state object whose write
 * method becomes the callback. The private Save then runs that callback inside a resource scope
 * built around a response cache. GetOverrideStyle separately copies an SVG element's presentation
 * attributes into its override style.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true), Scriptable, Tag("SVGDocument"), Scope(ElementKind.Document)]
internal sealed class SvgDocument : DomDocument, IEventFactory, IStyledElement, IStyleSheetHost
{
	[Tag("title")]
	public string Title
	{
		get
		{
			// Only the first title element is used; with no root, none, or null text, the result
			// is empty.
			Document7 root = this.RootElement;
			if (root == null)
			{
				return string.Empty;
			}
			HtmlCollection elements = root.GetElementsByTagName("title");
			string result;
			if (elements.Length == 0)
			{
				result = string.Empty;
			}
			else
			{
				result = elements[0].TextContent ?? string.Empty;
			}
			return result;
		}
	}
	[Tag("referrer")]
	public string Referrer
	{
		get;
		private set;
	}
	[Tag("domain")]
	public string Domain
	{
		get;
		private set;
	}
	[Tag("URL")]
	public string URL
	{
		get;
		private set;
	}
	[Tag("rootElement")]
	public Document7 RootElement
	{
		get
		{
			// Null when there is no document element or when it is not a Document7.
			return base.DocumentElement as Document7;
		}
	}
	public void Save(Url url)
	{
		// The .svgz suffix is matched on the path part only, ignoring case; anything else saves as
		// plain SVG.
		this.Save(url, url.Pathname.EndsWith(".svgz", StringComparison.OrdinalIgnoreCase) ? ImageFormat4.SVGZ : ImageFormat4.SVG);
	}
	public void Save(string path)
	{
		// The trailing separator makes the current directory the base, so a relative path such as
		// out.svg resolves inside it.
		this.Save(new Url(path, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar));
	}
	public void Save(LinkResolverBase target)
	{
		this.Save(target, ImageFormat4.SVG);
	}
	public void Save(string path, ImageFormat4 format)
	{
		this.Save(new Url(path, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar), format);
	}
	public void Save(LinkResolverBase target, ImageFormat4 format)
	{
		switch (format)
		{
		case ImageFormat4.SVG:
			this.Save(target, new FlagHolder5());
			return;
		case ImageFormat4.SVGZ:
			this.Save(target, new SvgEnabledElement());
			return;
		default:
			// Any format other than SVG and SVGZ throws ArgumentOutOfRangeException.
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580335135), format, string.Format(StringDecoder2.GetString(1580335120), format));
		}
	}
	public void Save(string path, FlagHolder5 options)
	{
		this.Save(new Url(path, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar), options);
	}
	public void Save(LinkResolverBase target, FlagHolder5 options)
	{
		SvgSaveState state = new SvgSaveState();
		state.content = options;
		state.target = target;
		state.document = this;
		// Plain SVG passes a FeatureSetFactory here, while the compressed overload passes a
		// DefaultItemSet.
		this.Save(state.content, new FeatureSetFactory(), new Action<ResourceResolver3>(state.WriteSvg));
	}
	private void Save(ModelHolder settings, FeatureSetFactory features, Action<ResourceResolver3> callback)
	{
		SaveRequest request = new SaveRequest();
		request.document = this;
		request.settings = settings;
		request.options = features;
		request.callback = callback;
		// The cache is built from the document's session and settings with no cancellation, and it
		// is disposed only after the save below has finished.
		using (ResponseCache cache = ResponseCache.Create((DocumentSession2)base.Context, request.settings, System.Threading.CancellationToken.None))
		{
			if (cache != null)
			{
				// When a cache exists, the same request, whose Execute repeats the save, is handed
				// to FetchAll. The save below runs either way, with the cache, possibly null, as
				// the resolver's host.
				cache.FetchAll(new Action<ResourceResolver3>(request.Execute));
			}
			ResourceResolver3 resolver = new ResourceResolver3((DocumentSession2)base.Context);
			resolver.SetHost(cache);
			this.Save(resolver, request.settings, request.options, request.callback);
		}
	}
	private void Save(ResourceResolver3 resolver, ModelHolder settings, FeatureSetFactory features, Action<ResourceResolver3> callback)
	{
		// The callback runs inside the scope, which is disposed as soon as the callback returns or
		// throws.
		using (resolver.BeginScope(DomDocument.DocumentAccessors.GetResolver(this), settings, features))
		{
			callback(resolver);
		}
	}
	public void Save(Url url, ImageFormat4 format)
	{
		switch (format)
		{
		case ImageFormat4.SVG:
			this.Save(url, new FlagHolder5());
			return;
		case ImageFormat4.SVGZ:
			this.Save(url, new SvgEnabledElement());
			return;
		default:
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580335309), format, string.Format(StringDecoder2.GetString(1580335120), format));
		}
	}
	public void Save(Url url, FlagHolder5 options)
	{
		// A Url is written through a FileWriteCommand, so the write step takes its output path
		// from FilePath.
		this.Save(new FileWriteCommand(url), options);
	}
	public void Save(Url url, SvgEnabledElement options)
	{
		this.Save(new FileWriteCommand(url), options);
	}
	public void Save(LinkResolverBase target, SvgEnabledElement options)
	{
		SvgzSaveState state = new SvgzSaveState();
		state.content = options;
		state.target = target;
		state.document = this;
		this.Save(state.content, new DefaultItemSet(), new Action<ResourceResolver3>(state.WriteSvgz));
	}
	public void Save(string path, SvgEnabledElement options)
	{
		this.Save(new Url(path, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar), options);
	}
	public ICssStyleDeclaration GetOverrideStyle(Element6 element, string pseudoElement)
	{
		// Starts from the style the render state holds for this element and pseudo-element.
		// Elements that are not an SvgElement get it back unchanged.
		ICssStyleDeclaration style = ((IFontCatalog2)((DocumentSession2)base.Context).GetRenderState()).GetPathById(element, pseudoElement);
		SvgElement svgElement = element as SvgElement;
		if (svgElement != null)
		{
			foreach (ITextMetadata attribute in svgElement.GetPending())
			{
				// Only attributes carrying the Presentation flag are copied. SetProperty gets the
				// attribute's name, its GetAuthor value and a null third argument.
				if ((attribute.GetInfo() & AttributeKind.Presentation) == AttributeKind.Presentation)
				{
					style.SetProperty(attribute.GetName(), attribute.GetAuthor(), null);
				}
			}
		}
		return style;
	}
	private sealed class SvgSaveState
	{
		public FlagHolder5 content;
		public LinkResolverBase target;
		public SvgDocument document;
		internal void WriteSvg(ResourceResolver3 resolver)
		{
			ResourceContext3 context = resolver.GetSession();
			// Compression follows the options object's IsEnabled, not the overload that was
			// chosen.
			context.SetIsCompressed(this.content.IsEnabled());
			context.SetTheme(this.target);
			FileWriteCommand command = this.target as FileWriteCommand;
			if (command != null)
			{
				// A file target names the output directly. Other targets derive a location from
				// the document's resolver plus a decoded suffix.
				context.SetFromPath(command.FilePath);
			}
			else
			{
				context.SetFromLocatorAndSuffix(DomDocument.DocumentAccessors.GetResolver(this.document), StringDecoder2.GetString(1580695706));
			}
			resolver.ResolveLocation((DomDocument)this.document);
		}
	}
	private sealed class SvgzSaveState
	{
		public SvgEnabledElement content;
		public LinkResolverBase target;
		public SvgDocument document;
		internal void WriteSvgz(ResourceResolver3 resolver)
		{
			ResourceContext3 context = resolver.GetSession();
			context.SetIsCompressed(this.content.IsEnabled());
			context.SetTheme(this.target);
			FileWriteCommand command = this.target as FileWriteCommand;
			if (command != null)
			{
				context.SetFromPath(command.FilePath);
			}
			else
			{
				// Works the same as WriteSvg, except that non-file targets get a fixed .svgz
				// suffix.
				context.SetFromLocatorAndSuffix(DomDocument.DocumentAccessors.GetResolver(this.document), ".svgz");
			}
			resolver.ResolveLocation((DomDocument)this.document);
		}
	}
	private sealed class SaveRequest
	{
		public SvgDocument document;
		public ModelHolder settings;
		public FeatureSetFactory options;
		public Action<ResourceResolver3> callback;
		internal void Execute(ResourceResolver3 resolver)
		{
			// Passes the stored arguments back to the scoped Save, along with the resolver it is
			// given.
			this.document.Save(resolver, this.settings, this.options, this.callback);
		}
	}
}
