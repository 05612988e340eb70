/*
 * Splits a PDF-format document into one single-page document per output target and reports where
 * each result went. Alongside the splitter, the file holds a descriptor for the multi-page PDF
 * format with a fixed table of five named field kinds. It also holds a service registration that
 * installs handler factories into a registry, and a cache key whose equality covers element kind,
 * options and flags. Build validates the conversion and hands it to Convert. Convert opens and
 * loads the input, splits it, and saves each page to its own stream. It then maps each target to a
 * file or stream source.
 */
using System;
using System.IO;

internal sealed class PageSplitConverter : IPathBuilder5
{
    /// <summary>
    /// A null conversion throws ArgumentException and any type other than SplitConversion throws
    /// InvalidOperationException, so Convert only receives a SplitConversion.
    /// </summary>
    public OutputFileList Build(ConversionBase conversion)
    {
        if (conversion == null)
            throw new ArgumentException(StringTable.Get(391249386), StringTable.Get(390543311));

        if (!(conversion is SplitConversion))
            throw new InvalidOperationException(StringTable.Get(390540488));

        return Convert(conversion as SplitConversion);
    }

    private OutputFileList Convert(ISplitContext context)
    {
        OutputFileList result = new OutputFileList();
        // Declared outside the try so the finally can close them; if opening or loading fails
        // first, CloseInput or CloseOutputs receives null.
        Stream input = null;
        Stream[] outputs = null;
        try
        {
            input = context.OpenInput(0, (IItemCollection4)context);
            DraneZo.Document document = context.LoadDocument(input, HashAlgorithmKind2.Pdf, null);
            DraneZo.Document[] pages = SplitPages(document, context);
            outputs = new Stream[pages.Length];
            // Stream i receives page document i, so output index and target index stay aligned for
            // the result list built below.
            for (int i = 0; i < outputs.Length; i++)
            {
                outputs[i] = context.GetOutputStream(i);
                pages[i].Save(outputs[i]);
            }
        }
        finally
        {
            // Runs even after a failure; the context decides whether the input and output streams
            // are closed here or left to the caller.
            if (context.ShouldCloseInput())
                context.CloseInput(input);
            if (context.ShouldCloseOutputs())
                context.CloseOutputs(outputs);
        }

        // File targets yield a source for the logger's path, stream targets wrap the stream
        // written at the same index, and any other result kind adds a null entry to the list.
        for (int i = 0; i < context.GetOutputTargets().Count; i++)
        {
            ContentSource source = null;
            IResultProvider2 target = context.GetOutputTargets()[i];
            switch (target.GetResult())
            {
                case LogTarget.File:
                    source = new FileSource((target as FileLogger).GetPath());
                    break;
                case LogTarget.Stream:
                    source = new StreamSource(outputs[i]);
                    break;
            }
            result.GetItems().Add(source);
        }
        return result;
    }

    /// <summary>
    /// Builds one new PDF document per output target, giving document i the source page at index i
    /// + 1; with three targets it takes pages 1, 2 and 3, so the source needs a page at index
    /// count.
    /// </summary>
    private DraneZo.Document[] SplitPages(DraneZo.Document source, ISplitContext context)
    {
        int count = context.GetOutputTargets().Count;
        DraneZo.Document[] result = new DraneZo.Document[count];
        for (int i = 0; i < count; i++)
        {
            DraneZo.Document page = new DraneZo.Document();
            page.SetFormat(HashAlgorithmKind2.Pdf);
            page.Pages.Add(source.Pages[i + 1]);
            result[i] = page;
        }
        return result;
    }
}

internal sealed class PdfFormatDescriptor : ValueLookup
{
    /// <summary>
    /// Name-to-kind table built once in the static constructor and shared by every instance through
    /// GetResolver.
    /// </summary>
    private static IResolver<Element3> formats;

    static PdfFormatDescriptor()
    {
        formats = new IResolver<Element3>();
        // The first entry maps to the same Default kind that DefaultFormat returns.
        formats.Add(StringTable.Get(391546306), FieldCatalog.FieldKinds.Default);
        formats.Add(StringTable.Get(391281098), FieldCatalog.FieldKinds.Alternate1);
        formats.Add(StringTable.Get(391280961), FieldCatalog.FieldKinds.Alternate2);
        formats.Add(StringTable.Get(391282258), FieldCatalog.FieldKinds.Alternate3);
        formats.Add(StringTable.Get(391282296), FieldCatalog.FieldKinds.Alternate4);
    }

    public override string Name
    {
        get { return StringTable.Get(391315761); }
    }

    public override ElementKind2 Kind
    {
        get { return ElementKind2.Pdf; }
    }

    public override bool SupportsMultiPage
    {
        get { return true; }
    }

    public override Element3 DefaultFormat()
        => FieldCatalog.FieldKinds.Default;

    public override IResolver<Element3> GetResolver()
        => formats;
}

internal partial struct ServiceRegistration : IMessageRouter
{
    /// <summary>
    /// Runs once for the type, before its first use, registering the type-provider list with
    /// TypeRegistry.
    /// </summary>
    static ServiceRegistration()
    {
        TypeRegistry.Register(new Func<ITypeProvider[]>(TypeProviders.GetAll));
    }

    /// <summary>
    /// Each ?? assignment creates a factory delegate over the shared ServiceFactories.Instance on
    /// the first call and stores it, so later calls register the same delegate instance.
    /// </summary>
    public void Route(IServiceRegistry services)
    {
        ServiceRegistryExtensions.AddFactory<IDocumentHandler>(services, ServiceFactories.DocumentServiceFactory ?? (ServiceFactories.DocumentServiceFactory = new Func<IServiceProvider, IDocumentHandler>(ServiceFactories.Instance.CreateDocumentHandler)));
        ServiceRegistryExtensions.AddFactory<IPageHandler>(services, ServiceFactories.PageServiceFactory ?? (ServiceFactories.PageServiceFactory = new Func<IServiceProvider, IPageHandler>(ServiceFactories.Instance.CreatePageHandler)));
        ServiceRegistryExtensions.AddFactory<IMergeable2>(services, ServiceFactories.CacheServiceFactory ?? (ServiceFactories.CacheServiceFactory = new Func<IServiceProvider, IMergeable2>(ServiceFactories.Instance.CreateCacheProvider)));
        ServiceRegistryExtensions.AddFactory<ILookupValidator>(services, ServiceFactories.ImageServiceFactory ?? (ServiceFactories.ImageServiceFactory = new Func<IServiceProvider, ILookupValidator>(ServiceFactories.Instance.CreateImageProvider)));
        // This factory is a fresh lambda on each call and is not kept in a static field; every
        // invocation of it builds a new KeyLookup.
        ServiceRegistryExtensions.AddFactory<IKeyLookup>(services, new Func<IServiceProvider, IKeyLookup>((IServiceProvider provider) =>
        {
            return new KeyLookup();
        }));
        // Common services are registered after the handler factories.
        CommonServices.Register(services);
    }

    [Serializable]
    private sealed partial class ServiceFactories
    {
        /// <summary>
        /// Delegate caches filled lazily by Route; each is null until its first registration.
        /// </summary>
        public static Func<IServiceProvider, IDocumentHandler> DocumentServiceFactory;
        public static Func<IServiceProvider, IPageHandler> PageServiceFactory;
        public static Func<IServiceProvider, IMergeable2> CacheServiceFactory;
        public static Func<IServiceProvider, ILookupValidator> ImageServiceFactory;
        public static Func<IServiceProvider, IKeyLookup> ExtraServiceFactory;
        public static Func<IApplicable> ToolServiceFactory;
        /// <summary>
        /// Single shared instance whose methods back the cached delegates.
        /// </summary>
        public static readonly ServiceFactories Instance = new ServiceFactories();

        internal IDocumentHandler CreateDocumentHandler(IServiceProvider provider) => new DocumentHandler();

        internal IMergeable2 CreateCacheProvider(IServiceProvider provider) => new CacheProvider();

        internal ILookupValidator CreateImageProvider(IServiceProvider provider) => new LookupValidator();

        internal IApplicable CreateTool() => new DefaultTool();
    }
}

internal sealed partial class CacheKey : IEquatable<CacheKey>
{
    private readonly ElementDescriptor element;
    private readonly KeyOptions options;
    private readonly KeyFlags flags;

    internal CacheKey(ElementDescriptor element, KeyOptions options)
    {
        this.element = element;
        this.options = options;
    }

    public ElementKind2 GetKind()
        => this.element.GetKind();

    public bool HasFirstFlag()
        => ((flags & KeyFlags.First) == KeyFlags.First);

    public bool HasThirdFlag()
        => ((flags & KeyFlags.Third) == KeyFlags.Third);

    public bool HasSecondFlag()
        => ((flags & KeyFlags.Second) == KeyFlags.Second);

    public bool HasFourthFlag()
        => ((flags & KeyFlags.Fourth) == KeyFlags.Fourth);

    public bool HasFifthFlag()
        => ((flags & KeyFlags.Fifth) == KeyFlags.Fifth);

    public KeyOptions GetOptions()
        => this.options;

    internal ElementDescriptor GetKey()
        => this.element;

    /// <summary>
    /// A null options contributes nothing after the separator, since ?. yields null and string
    /// concatenation treats null as empty.
    /// </summary>
    private string ToDisplayString()
    {
        return this.element.GetName() + StringTable.Get(391253513) + this.options?.ToString();
    }

    /// <summary>
    /// Equality looks at element kind, options and flags but not at the element itself, so keys for
    /// two elements of the same kind with equal options and flags compare equal.
    /// </summary>
    public bool Equals(CacheKey other)
    {
        if (ReferenceEquals(other, null))
            return false;
        if (ReferenceEquals(this, other))
            return true;
        if (this.element.GetKind().Equals(other.element.GetKind()) && this.options.Equals(other.options))
            return this.flags == other.flags;
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An object of any other runtime type is never equal, even before the fields are compared.
        if (obj.GetType() != GetType())
            return false;
        return Equals((CacheKey)obj);
    }

    public override int GetHashCode()
    {
        // Mixes the kind hash, the options' stable hash and the flags with multiply-by-397 and
        // xor, covering the same three parts that Equals compares.
        return (this.element.GetKind().GetHashCode() * 397 ^ this.options.GetStableHashCode()) * 397 ^ (int)this.flags;
    }

    /// <summary>
    /// object.Equals handles nulls: two null keys are equal, one null key is unequal, and otherwise
    /// Equals(object) decides.
    /// </summary>
    public static bool operator ==(CacheKey left, CacheKey right)
    {
        return Equals(left, right);
    }

    public static bool operator !=(CacheKey left, CacheKey right)
    {
        return !Equals(left, right);
    }
}
