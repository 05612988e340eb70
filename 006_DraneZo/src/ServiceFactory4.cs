internal sealed partial class ServiceFactory4
{
    private readonly Context6 context;

    private readonly ContextState state;

    private DefaultRule defaultRule;

    private FunctionBinder functionBinder;

    private ModuleBase moduleBase;

    private ShapeBuilder3 shapeBuilder;

    private DocumentTemplate documentTemplate;

    private MappingSource mappingSource;

    private RegistrationModule registrationModule;

    private ValueIteratorFactory valueIteratorFactory;

    private ArrayFunctionProvider arrayFunctionProvider;

    private SByteArrayCopy sbyteArrayCopy;

    private ByteArrayWrapper byteArrayWrapper;

    private ByteBlobFactory byteBlobFactory;

    private ShortArrayBuilder shortArrayBuilder;

    private ShortArrayFactory shortArrayFactory;

    private ArrayBinder arrayBinder;

    private ArrayFactory arrayFactory;

    private LongArrayBuilder longArrayBuilder;

    private UnsignedArrayFactory unsignedArrayFactory;

    private FloatArrayFactory floatArrayFactory;

    private VectorFactory vectorFactory;

    internal ServiceFactory4(Context6 a, ContextState b)
    {
        context = a;
        state = b;
        // Registered on the context before any module is built, so constructors that reach back
        // through the context already find this factory.
        context.fith = this;

        // The core context must exist first: the data context below is built from its scope.
        SetCoreContext(new FunctionModule(a, b));
        // The data context takes the core scope, so the core context cannot be replaced after this
        // line without also rebuilding this one.
        SetDataContext(new OverlayBinding(a, b, CoreContextGetter().GetScope()));
        // The link back from the core context to the data panel can only be set once both exist.
        // That is why it is assigned here and not passed to the core constructor.
        CoreContextGetter().fkmh = DataContextGetter().GetPanel();
    }

    /// <summary>
    /// Names for the root and child pipelines are decoded and interned once per process, not per
    /// factory.
    /// </summary>
    private static readonly InternedText RootPipelineName = new InternedText(StringDecoder2.GetString(1580487510));

    private static readonly InternedText ChildPipelineOneName = new InternedText(StringDecoder2.GetString(1580360738));

    private static readonly InternedText ChildPipelineFourName = new InternedText(StringDecoder2.GetString(1580271883));

    private static readonly InternedText ChildPipelineFiveName = new InternedText(StringDecoder2.GetString(1580271898));

    private static readonly InternedText ChildPipelineTwoName = new InternedText(StringDecoder2.GetString(1580360112));

    private static readonly InternedText ChildPipelineThreeName = new InternedText(StringDecoder2.GetString(1580423871));

    private static readonly InternedText ChildPipelineSixName = new InternedText(StringDecoder2.GetString(1580890668));

    internal FunctionModule CoreContextGetter()
    {
        return glyg;
    }

    private void SetCoreContext(FunctionModule a)
    {
        glyg = a;
    }

    internal OverlayBinding DataContextGetter()
    {
        return glyh;
    }

    private void SetDataContext(OverlayBinding a)
    {
        glyh = a;
    }

    /// <summary>
    /// Most getters below take the data panel and the core scope. Both are set in the constructor,
    /// so they are never null here.
    /// </summary>
    internal MenuBinding GetSessionService()
    {
        if (glxs == null)
        {
            glxs = new MenuBinding(context, state, DataContextGetter(), CoreContextGetter().GetScope());
        }

        return glxs;
    }

    internal OperationInvoker GetAuthService()
    {
        if (glxr == null)
        {
            glxr = new OperationInvoker(context, state, DataContextGetter());
        }

        return glxr;
    }

    internal ArrayFunction GetAccountService()
    {
        if (glxl == null)
        {
            glxl = new ArrayFunction(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxl;
    }

    internal ControllerBinding GetPipelineFactory()
    {
        if (glwg == null)
        {
            glwg = new ControllerBinding(context, state, GetRootPipeline());
        }

        return glwg;
    }

    /// <summary>
    /// Built on the shared navigator module, so this call also creates that module if it does not
    /// exist yet.
    /// </summary>
    internal ValueIteratorFactory GetArchiveService()
    {
        if (valueIteratorFactory == null)
        {
            valueIteratorFactory = new ValueIteratorFactory(context, state, GetNavigatorService());
        }

        return valueIteratorFactory;
    }

    internal ConstantRangeNode GetProfileService()
    {
        if (glxq == null)
        {
            glxq = new ConstantRangeNode(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxq;
    }

    internal SizeFunction GetSettingsService()
    {
        if (glxo == null)
        {
            glxo = new SizeFunction(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxo;
    }

    internal CustomFunctionElement GetConfigService()
    {
        if (glxp == null)
        {
            glxp = new CustomFunctionElement(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxp;
    }

    /// <summary>
    /// Every typed-array factory below takes this one provider and its host. Asking for any of them
    /// creates the provider first if needed, so they all share one instance.
    /// </summary>
    internal ArrayFunctionProvider GetReaderService()
    {
        if (arrayFunctionProvider == null)
        {
            arrayFunctionProvider = new ArrayFunctionProvider(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope(), StringDecoder2.GetString(1580458814));
        }

        return arrayFunctionProvider;
    }

    /// <summary>
    /// The provider is read twice, but the second call returns the cached instance, so both
    /// arguments come from the same object.
    /// </summary>
    internal SByteArrayCopy GetWriterService()
    {
        if (sbyteArrayCopy == null)
        {
            sbyteArrayCopy = new SByteArrayCopy(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return sbyteArrayCopy;
    }

    internal ByteArrayWrapper GetSyncService()
    {
        if (byteArrayWrapper == null)
        {
            byteArrayWrapper = new ByteArrayWrapper(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return byteArrayWrapper;
    }

    internal ByteBlobFactory GetLockService()
    {
        if (byteBlobFactory == null)
        {
            byteBlobFactory = new ByteBlobFactory(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return byteBlobFactory;
    }

    internal ShortArrayBuilder GetMapperService()
    {
        if (shortArrayBuilder == null)
        {
            shortArrayBuilder = new ShortArrayBuilder(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return shortArrayBuilder;
    }

    internal ShortArrayFactory GetBrokerService()
    {
        if (shortArrayFactory == null)
        {
            shortArrayFactory = new ShortArrayFactory(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return shortArrayFactory;
    }

    internal ArrayBinder GetTrackerService()
    {
        if (arrayBinder == null)
        {
            arrayBinder = new ArrayBinder(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return arrayBinder;
    }

    internal ArrayFactory GetCacheService()
    {
        if (arrayFactory == null)
        {
            arrayFactory = new ArrayFactory(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return arrayFactory;
    }

    internal LongArrayBuilder GetQueueService()
    {
        if (longArrayBuilder == null)
        {
            longArrayBuilder = new LongArrayBuilder(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return longArrayBuilder;
    }

    internal UnsignedArrayFactory GetRouterService()
    {
        if (unsignedArrayFactory == null)
        {
            unsignedArrayFactory = new UnsignedArrayFactory(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return unsignedArrayFactory;
    }

    internal FloatArrayFactory GetTimerService()
    {
        if (floatArrayFactory == null)
        {
            floatArrayFactory = new FloatArrayFactory(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return floatArrayFactory;
    }

    internal VectorFactory GetSchedulerService()
    {
        if (vectorFactory == null)
        {
            vectorFactory = new VectorFactory(context, state, GetReaderService(), GetReaderService().GetHost());
        }

        return vectorFactory;
    }

    internal ParameterizedCalculator GetThemeService()
    {
        if (glxh == null)
        {
            glxh = new ParameterizedCalculator(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxh;
    }

    internal MappingSource GetJournalService()
    {
        if (mappingSource == null)
        {
            mappingSource = new MappingSource(context, state, GetNavigatorService());
        }

        return mappingSource;
    }

    internal GlobalScope GetLocaleService()
    {
        if (glxj == null)
        {
            glxj = new GlobalScope(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxj;
    }

    internal RegistrationModule GetReporterService()
    {
        if (registrationModule == null)
        {
            registrationModule = new RegistrationModule(context, state, GetNavigatorService());
        }

        return registrationModule;
    }

    internal ExpressionCalculator GetImageService()
    {
        if (glwo == null)
        {
            glwo = new ExpressionCalculator(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glwo;
    }

    internal MediaService GetMediaService()
    {
        if (glwp == null)
        {
            glwp = new MediaService(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glwp;
    }

    internal LoaderBinding GetFileService()
    {
        if (glwq == null)
        {
            glwq = new LoaderBinding(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glwq;
    }

    internal PromiseConstructor GetStorageService()
    {
        if (glwr == null)
        {
            glwr = new PromiseConstructor(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glwr;
    }

    /// <summary>
    /// Needs only the core scope. Several getters pass this single instance on to the objects they
    /// build.
    /// </summary>
    internal ModuleBase GetNavigatorService()
    {
        if (moduleBase == null)
        {
            moduleBase = new ModuleBase(context, state, CoreContextGetter().GetScope());
        }

        return moduleBase;
    }

    internal StringBuiltins GetNetworkService()
    {
        if (glxf == null)
        {
            glxf = new StringBuiltins(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxf;
    }

    internal DocumentTemplate GetNotifyService()
    {
        if (documentTemplate == null)
        {
            documentTemplate = new DocumentTemplate(context, state, GetNavigatorService());
        }

        return documentTemplate;
    }

    internal SearchService GetSearchService()
    {
        if (glxb == null)
        {
            glxb = new SearchService(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxb;
    }

    internal ShapeBuilder3 GetDispatchService()
    {
        if (shapeBuilder == null)
        {
            shapeBuilder = new ShapeBuilder3(context, state, GetNavigatorService());
        }

        return shapeBuilder;
    }

    internal ItemBinding GetContentService()
    {
        if (glxn == null)
        {
            glxn = new ItemBinding(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxn;
    }

    internal NumberBuiltins GetCommentService()
    {
        if (glxd == null)
        {
            glxd = new NumberBuiltins(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxd;
    }

    internal BigIntegerFunction GetVoteService()
    {
        if (glxe == null)
        {
            glxe = new BigIntegerFunction(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glxe;
    }

    internal EpochDates GetShareService()
    {
        if (glwv == null)
        {
            glwv = new EpochDates(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glwv;
    }

    /// <summary>
    /// Unlike most siblings this takes neither the state nor the data panel, only the context and
    /// the core scope.
    /// </summary>
    internal ExportService GetExportService()
    {
        if (glwx == null)
        {
            glwx = new ExportService(context, CoreContextGetter().GetScope());
        }

        return glwx;
    }

    internal TreeTraversal GetImportService()
    {
        if (glwy == null)
        {
            glwy = new TreeTraversal(context, state, CoreContextGetter().GetScope());
        }

        return glwy;
    }

    /// <summary>
    /// Built from the context and state alone. It does not depend on the core or data context.
    /// </summary>
    internal FunctionBinder GetBootstrapService()
    {
        if (functionBinder == null)
        {
            functionBinder = new FunctionBinder(context, state);
        }

        return functionBinder;
    }

    internal ValidationService GetValidationService()
    {
        if (glwt == null)
        {
            glwt = new ValidationService(context, state, CoreContextGetter().GetScope());
        }

        return glwt;
    }

    internal EnvironmentNode GetSubscriptionService()
    {
        if (glwz == null)
        {
            glwz = new EnvironmentNode(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glwz;
    }

    internal ScriptRealm GetBillingService()
    {
        if (glyf == null)
        {
            glyf = new ScriptRealm(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyf;
    }

    /// <summary>
    /// Mixes the data panel with the shared navigator module, where its siblings use the core
    /// scope.
    /// </summary>
    internal FunctionEvaluator GetRecommendationService()
    {
        if (glxa == null)
        {
            glxa = new FunctionEvaluator(context, state, DataContextGetter().GetPanel(), GetNavigatorService());
        }

        return glxa;
    }

    internal ExpressionFunction2 GetAnalyticsService()
    {
        if (glwu == null)
        {
            glwu = new ExpressionFunction2(context, state, DataContextGetter().GetPanel());
        }

        return glwu;
    }

    /// <summary>
    /// The root pipeline is the parent for every child pipeline below. Each child getter creates it
    /// first if it does not exist yet.
    /// </summary>
    internal ElementRenderer2 GetRootPipeline()
    {
        if (glwh == null)
        {
            // The resolver is passed as a static method taking the factory, so the stored delegate
            // captures no instance. It gets back to the cached pipeline through the factory it is
            // given.
            glwh = new ElementRenderer2(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope(), RootPipelineName, new System.Func<ServiceFactory4, ArrayObject>(ResolveRootPipeline));
        }

        return glwh;
    }

    internal ElementRenderer2 GetChildPipelineOne()
    {
        if (glwi == null)
        {
            // A child uses the root pipeline both as its parent and as the source of its context.
            glwi = new ElementRenderer2(context, state, GetRootPipeline(), GetRootPipeline().GetContext(), ChildPipelineOneName, new System.Func<ServiceFactory4, ArrayObject>(ResolveChildPipelineOne));
        }

        return glwi;
    }

    internal ElementRenderer2 GetChildPipelineTwo()
    {
        if (glwl == null)
        {
            glwl = new ElementRenderer2(context, state, GetRootPipeline(), GetRootPipeline().GetContext(), ChildPipelineTwoName, new System.Func<ServiceFactory4, ArrayObject>(ResolveChildPipelineTwo));
        }

        return glwl;
    }

    internal ElementRenderer2 GetChildPipelineThree()
    {
        if (glwm == null)
        {
            glwm = new ElementRenderer2(context, state, GetRootPipeline(), GetRootPipeline().GetContext(), ChildPipelineThreeName, new System.Func<ServiceFactory4, ArrayObject>(ResolveChildPipelineThree));
        }

        return glwm;
    }

    internal ElementRenderer2 GetChildPipelineFour()
    {
        if (glwj == null)
        {
            glwj = new ElementRenderer2(context, state, GetRootPipeline(), GetRootPipeline().GetContext(), ChildPipelineFourName, new System.Func<ServiceFactory4, ArrayObject>(ResolveChildPipelineFour));
        }

        return glwj;
    }

    internal ElementRenderer2 GetChildPipelineFive()
    {
        if (glwk == null)
        {
            glwk = new ElementRenderer2(context, state, GetRootPipeline(), GetRootPipeline().GetContext(), ChildPipelineFiveName, new System.Func<ServiceFactory4, ArrayObject>(ResolveChildPipelineFive));
        }

        return glwk;
    }

    internal ElementRenderer2 GetChildPipelineSix()
    {
        if (glwn == null)
        {
            glwn = new ElementRenderer2(context, state, GetRootPipeline(), GetRootPipeline().GetContext(), ChildPipelineSixName, new System.Func<ServiceFactory4, ArrayObject>(ResolveChildPipelineSix));
        }

        return glwn;
    }

    /// <summary>
    /// Unlike the other getters, this one does not use this factory's own core and data contexts.
    /// Both the constructor argument and the panel come from whatever context.fiuc() returns, read
    /// through its config.
    /// </summary>
    internal DefaultRule GetBridgeContext()
    {
        if (defaultRule == null)
        {
            defaultRule = new DefaultRule(context, context.fiuc())
            {
                fkmh = context.fiuc().GetConfig().DataContextGetter().GetPanel()
            };
        }
        return defaultRule;
    }

    /// <summary>
    /// These resolvers go through the getter, so a call made before the pipeline exists builds it.
    /// Later calls return the cached instance's context.
    /// </summary>
    private static ArrayObject ResolveChildPipelineSix(ServiceFactory4 a)
    {
        return a.GetChildPipelineSix().GetContext();
    }

    private static ArrayObject ResolveChildPipelineFive(ServiceFactory4 a)
    {
        return a.GetChildPipelineFive().GetContext();
    }

    private static ArrayObject ResolveChildPipelineFour(ServiceFactory4 a)
    {
        return a.GetChildPipelineFour().GetContext();
    }

    private static ArrayObject ResolveChildPipelineThree(ServiceFactory4 a)
    {
        return a.GetChildPipelineThree().GetContext();
    }

    private static ArrayObject ResolveChildPipelineTwo(ServiceFactory4 a)
    {
        return a.GetChildPipelineTwo().GetContext();
    }

    private static ArrayObject ResolveChildPipelineOne(ServiceFactory4 a)
    {
        return a.GetChildPipelineOne().GetContext();
    }

    private static ArrayObject ResolveRootPipeline(ServiceFactory4 a)
    {
        return a.GetRootPipeline().GetContext();
    }

    /// <summary>
    /// From here on the getters repeat the same lazy pattern. Each one depends only on contexts set
    /// in the constructor.
    /// </summary>
    internal ColumnMappingBuilder GetDiagnosticsService()
    {
        if (glyi == null)
        {
            glyi = new ColumnMappingBuilder(context, state, CoreContextGetter().GetScope());
        }

        return glyi;
    }

    internal GridBinding GetLoggingService()
    {
        if (glyj == null)
        {
            glyj = new GridBinding(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyj;
    }

    internal FieldScriptFunctions GetMetricsService()
    {
        if (glyk == null)
        {
            glyk = new FieldScriptFunctions(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyk;
    }

    internal PlaceholderFunction GetAlertService()
    {
        if (glyl == null)
        {
            glyl = new PlaceholderFunction(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyl;
    }

    internal UnsupportedNode GetHealthService()
    {
        if (glym == null)
        {
            glym = new UnsupportedNode(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glym;
    }

    internal ProxyFunction GetUpdateService()
    {
        if (glyn == null)
        {
            glyn = new ProxyFunction(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyn;
    }

    internal OptionSet4 GetPluginService()
    {
        if (glyo == null)
        {
            glyo = new OptionSet4(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyo;
    }

    internal ObjectConstructorFunction GetRoutingService()
    {
        if (glyp == null)
        {
            glyp = new ObjectConstructorFunction(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyp;
    }

    internal ViewBinding GetSecurityService()
    {
        if (glyq == null)
        {
            glyq = new ViewBinding(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyq;
    }

    internal FormulaSheetBinding GetPermissionService()
    {
        if (glyr == null)
        {
            glyr = new FormulaSheetBinding(context, state, DataContextGetter().GetPanel(), CoreContextGetter().GetScope());
        }

        return glyr;
    }
}
