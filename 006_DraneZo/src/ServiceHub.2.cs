/// <summary>
/// One hub per evaluation context and cell reference. The trace sink and runtime profile are built
/// in the constructor. Every other service is built on its first request and then reused, so all
/// callers going through this hub share one instance of each.
/// </summary>
internal sealed class ServiceHub
{
	/// <summary>
	/// These names are static, so every hub shares them. Each name goes to exactly one
	/// CallSiteBinding getter and to that binding's delegate.
	/// </summary>
	private static readonly StringValue primaryBindingName = new StringValue(StringTable2.GetString2(2122068763));

	private static readonly StringValue secondaryBindingName = new StringValue(StringTable2.GetString2(2121952060));

	private static readonly StringValue quaternaryBindingName = new StringValue(StringTable2.GetString2(2121876115));

	private static readonly StringValue quinaryBindingName = new StringValue(StringTable2.GetString2(2121876100));

	private static readonly StringValue tertiaryBindingName = new StringValue(StringTable2.GetString2(2121952426));

	private static readonly StringValue senaryBindingName = new StringValue(StringTable2.GetString2(2122001065));

	private static readonly StringValue septenaryBindingName = new StringValue(StringTable2.GetString2(2121420524));

	private readonly EvaluationContext2 context;

	private readonly CellReference cellReference;

	private SessionHolder sessionState;

	private EventRouterBase eventRouter;

	private CallSiteBinding primaryBinding;

	private CallSiteBinding secondaryBinding;

	private CallSiteBinding quaternaryBinding;

	private CallSiteBinding quinaryBinding;

	private CallSiteBinding tertiaryBinding;

	private CallSiteBinding senaryBinding;

	private CallSiteBinding septenaryBinding;

	private RequestQueueBase requestQueue;

	private ComponentBinding logWriter;

	private MetricsSinkBase metricsSink;

	private ArrayFunction timerService;

	private ThreadHostBase threadHost;

	private ResourceLoaderBase resourceLoader;

	private ConnectionPoolBase connectionPool;

	private DateTimeFunctions commandRouter;

	private FieldRuleBuilder storageDriver;

	private ClockWatcherBase clockWatcher;

	private GraphBuilder bufferPool;

	private CacheStoreBase cacheStore;

	private FormulaFunction authGate;

	private DispatchQueueBase dispatchQueue;

	private NumberFunctionRegistry eventBus;

	private CodecRegistryBase codecRegistry;

	private ExpressionFunctions fileLocator;

	private PacketBuilderBase packetBuilder;

	private ContextRef schemaMap;

	private TokenIssuerBase tokenIssuer;

	private SocketAdapterBase socketAdapter;

	private ErrorTrackerBase errorTracker;

	private FunctionEvaluator renderGraph;

	private ProbeSenderBase probeSender;

	private StateMachineBase stateMachine;

	private DefaultSource routeTable;

	private ParserFactoryBase parserFactory;

	private ReplyBuilderBase replyBuilder;

	private DeltaEncoderBase deltaEncoder;

	private HashIndexBase hashIndex;

	private TextNormalizerBase textNormalizer;

	private GeoResolverBase geoResolver;

	private ReportWriterBase reportWriter;

	private IntArrayBuilder quotaGuard;

	private SignalHubBase signalHub;

	private WatchListBase watchList;

	private ChannelMuxBase channelMux;

	private ScopeTrackerBase scopeTracker;

	private RetryPolicyBase retryPolicy;

	private ImageDecoderBase imageDecoder;

	private readonly PrimitiveLibrary traceSink;

	private readonly ScriptFunction runtimeProfile;

	internal ServiceHub(EvaluationContext2 context, CellReference cellReference)
	{
		this.context = context;
		this.cellReference = cellReference;
		// The context is pointed at this hub before any service is constructed, so it already
		// refers to this hub while the two eager services are being built.
		this.context.fvng = this;
		// The trace sink has to exist first because the runtime profile takes its environment.
		traceSink = new PrimitiveLibrary(context, cellReference);
		runtimeProfile = new ScriptFunction(context, cellReference, GetTraceSink().GetEnvironment());
		// This closes a cycle. The trace sink needs the runtime profile's scope, and that scope
		// only exists once the profile is constructed, so it is set afterwards instead of being
		// passed in.
		GetTraceSink().doqz = GetRuntimeProfile().GetScope();
	}

	public PrimitiveLibrary GetTraceSink()
	{
		return traceSink;
	}

	public ScriptFunction GetRuntimeProfile()
	{
		return runtimeProfile;
	}

	public FunctionEvaluator GetRenderGraph()
	{
		// This is the caching pattern used by every getter. `??` keeps the cached instance, and
		// the write-back then stores either the same object or the new one.
		FunctionEvaluator result = renderGraph ?? new FunctionEvaluator(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		renderGraph = result;
		return result;
	}

	internal EventRouterBase GetEventRouter()
	{
		// Creating the event router also creates the primary binding if it does not exist yet.
		EventRouterBase result = eventRouter ?? new EventRouterBase(context, cellReference, GetPrimaryBinding());
		eventRouter = result;
		return result;
	}

	internal ProbeSenderBase GetProbeSender()
	{
		// The probe sender, packet builder and dispatch queue all wrap the same shared storage
		// driver.
		ProbeSenderBase result = probeSender ?? new ProbeSenderBase(context, cellReference, GetStorageDriver());
		probeSender = result;
		return result;
	}

	public ParserFactoryBase GetParserFactory()
	{
		ParserFactoryBase result = parserFactory ?? new ParserFactoryBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		parserFactory = result;
		return result;
	}

	public DefaultSource GetRouteTable()
	{
		DefaultSource result = routeTable ?? new DefaultSource(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		routeTable = result;
		return result;
	}

	internal ReplyBuilderBase GetReplyBuilder()
	{
		// The reply builder takes an extra string argument that no other service receives.
		ReplyBuilderBase result = replyBuilder ?? new ReplyBuilderBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment(), StringTable2.GetString2(2122048436));
		replyBuilder = result;
		return result;
	}

	public DeltaEncoderBase GetDeltaEncoder()
	{
		// GetReplyBuilder is called twice, but the first call caches the builder, so the builder
		// and its bzda() result come from the same instance. The ten services from the delta
		// encoder to the retry policy all share that one reply builder.
		DeltaEncoderBase result = deltaEncoder ?? new DeltaEncoderBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		deltaEncoder = result;
		return result;
	}

	public HashIndexBase GetHashIndex()
	{
		HashIndexBase result = hashIndex ?? new HashIndexBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		hashIndex = result;
		return result;
	}

	public TextNormalizerBase GetTextNormalizer()
	{
		TextNormalizerBase result = textNormalizer ?? new TextNormalizerBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		textNormalizer = result;
		return result;
	}

	public GeoResolverBase GetGeoResolver()
	{
		GeoResolverBase result = geoResolver ?? new GeoResolverBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		geoResolver = result;
		return result;
	}

	public ReportWriterBase GetReportWriter()
	{
		ReportWriterBase result = reportWriter ?? new ReportWriterBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		reportWriter = result;
		return result;
	}

	public IntArrayBuilder GetQuotaGuard()
	{
		IntArrayBuilder result = quotaGuard ?? new IntArrayBuilder(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		quotaGuard = result;
		return result;
	}

	public SignalHubBase GetSignalHub()
	{
		SignalHubBase result = signalHub ?? new SignalHubBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		signalHub = result;
		return result;
	}

	public WatchListBase GetWatchList()
	{
		WatchListBase result = watchList ?? new WatchListBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		watchList = result;
		return result;
	}

	public ChannelMuxBase GetChannelMux()
	{
		ChannelMuxBase result = channelMux ?? new ChannelMuxBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		channelMux = result;
		return result;
	}

	public ScopeTrackerBase GetScopeTracker()
	{
		ScopeTrackerBase result = scopeTracker ?? new ScopeTrackerBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		scopeTracker = result;
		return result;
	}

	public RetryPolicyBase GetRetryPolicy()
	{
		RetryPolicyBase result = retryPolicy ?? new RetryPolicyBase(context, cellReference, GetReplyBuilder(), GetReplyBuilder().bzda());
		retryPolicy = result;
		return result;
	}

	public ContextRef GetSchemaMap()
	{
		ContextRef result = schemaMap ?? new ContextRef(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		schemaMap = result;
		return result;
	}

	internal TokenIssuerBase GetTokenIssuer()
	{
		TokenIssuerBase result = tokenIssuer ?? new TokenIssuerBase(context, cellReference, GetTraceSink().GetEnvironment());
		tokenIssuer = result;
		return result;
	}

	public SocketAdapterBase GetSocketAdapter()
	{
		SocketAdapterBase result = socketAdapter ?? new SocketAdapterBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		socketAdapter = result;
		return result;
	}

	internal ErrorTrackerBase GetErrorTracker()
	{
		ErrorTrackerBase result = errorTracker ?? new ErrorTrackerBase(context, cellReference, GetTraceSink().GetEnvironment());
		errorTracker = result;
		return result;
	}

	public RequestQueueBase GetRequestQueue()
	{
		RequestQueueBase result = requestQueue ?? new RequestQueueBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		requestQueue = result;
		return result;
	}

	public ComponentBinding GetLogWriter()
	{
		ComponentBinding result = logWriter ?? new ComponentBinding(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		logWriter = result;
		return result;
	}

	internal MetricsSinkBase GetMetricsSink()
	{
		MetricsSinkBase result = metricsSink ?? new MetricsSinkBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		metricsSink = result;
		return result;
	}

	public ArrayFunction GetTimerService()
	{
		ArrayFunction result = timerService ?? new ArrayFunction(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		timerService = result;
		return result;
	}

	internal FieldRuleBuilder GetStorageDriver()
	{
		// Unlike its siblings, the storage driver gets null where the runtime scope would go. It
		// receives only the trace environment.
		FieldRuleBuilder result = storageDriver ?? new FieldRuleBuilder(context, cellReference, null, GetTraceSink().GetEnvironment());
		storageDriver = result;
		return result;
	}

	public ExpressionFunctions GetFileLocator()
	{
		ExpressionFunctions result = fileLocator ?? new ExpressionFunctions(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		fileLocator = result;
		return result;
	}

	internal PacketBuilderBase GetPacketBuilder()
	{
		PacketBuilderBase result = packetBuilder ?? new PacketBuilderBase(context, cellReference, GetStorageDriver());
		packetBuilder = result;
		return result;
	}

	public FormulaFunction GetAuthGate()
	{
		FormulaFunction result = authGate ?? new FormulaFunction(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		authGate = result;
		return result;
	}

	internal DispatchQueueBase GetDispatchQueue()
	{
		DispatchQueueBase result = dispatchQueue ?? new DispatchQueueBase(context, cellReference, GetStorageDriver());
		dispatchQueue = result;
		return result;
	}

	public StateMachineBase GetStateMachine()
	{
		StateMachineBase result = stateMachine ?? new StateMachineBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		stateMachine = result;
		return result;
	}

	public NumberFunctionRegistry GetEventBus()
	{
		NumberFunctionRegistry result = eventBus ?? new NumberFunctionRegistry(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		eventBus = result;
		return result;
	}

	public CodecRegistryBase GetCodecRegistry()
	{
		CodecRegistryBase result = codecRegistry ?? new CodecRegistryBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		codecRegistry = result;
		return result;
	}

	public DateTimeFunctions GetCommandRouter()
	{
		DateTimeFunctions result = commandRouter ?? new DateTimeFunctions(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		commandRouter = result;
		return result;
	}

	public ClockWatcherBase GetClockWatcher()
	{
		// The clock watcher is built without the cell reference, from only the context and the
		// trace environment.
		ClockWatcherBase result = clockWatcher ?? new ClockWatcherBase(context, GetTraceSink().GetEnvironment());
		clockWatcher = result;
		return result;
	}

	public GraphBuilder GetBufferPool()
	{
		GraphBuilder result = bufferPool ?? new GraphBuilder(context, cellReference, GetTraceSink().GetEnvironment());
		bufferPool = result;
		return result;
	}

	public ThreadHostBase GetThreadHost()
	{
		ThreadHostBase result = threadHost ?? new ThreadHostBase(context, cellReference);
		threadHost = result;
		return result;
	}

	public ResourceLoaderBase GetResourceLoader()
	{
		ResourceLoaderBase result = resourceLoader ?? new ResourceLoaderBase(context, cellReference, GetTraceSink().GetEnvironment());
		resourceLoader = result;
		return result;
	}

	public CacheStoreBase GetCacheStore()
	{
		CacheStoreBase result = cacheStore ?? new CacheStoreBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		cacheStore = result;
		return result;
	}

	public ImageDecoderBase GetImageDecoder()
	{
		ImageDecoderBase result = imageDecoder ?? new ImageDecoderBase(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment());
		imageDecoder = result;
		return result;
	}

	public ConnectionPoolBase GetConnectionPool()
	{
		// The connection pool gets the runtime scope but not the trace environment.
		ConnectionPoolBase result = connectionPool ?? new ConnectionPoolBase(context, cellReference, GetRuntimeProfile().GetScope());
		connectionPool = result;
		return result;
	}

	/// <summary>
	/// The primary binding is rooted in the runtime scope and trace environment. Every other
	/// binding is built on top of the primary binding and its inner binder, so calling any other
	/// binding getter creates the primary binding first.
	/// </summary>
	public CallSiteBinding GetPrimaryBinding()
	{
		CallSiteBinding result = primaryBinding;
		if (result == null)
		{
			// The delegate does not capture this hub. It looks up the primary binding on whatever
			// hub it is given, so when invoked it resolves against that hub's cached binding.
			result = new CallSiteBinding(context, cellReference, GetRuntimeProfile().GetScope(), GetTraceSink().GetEnvironment(), primaryBindingName, hub => hub.GetPrimaryBinding().GetInnerBinder());
		}
		primaryBinding = result;
		return result;
	}

	public CallSiteBinding GetSecondaryBinding()
	{
		CallSiteBinding result = secondaryBinding;
		if (result == null)
		{
			// This has the same shape as the primary binding, but its parent is the primary
			// binding and that binding's inner binder instead of the runtime scope.
			result = new CallSiteBinding(context, cellReference, GetPrimaryBinding(), GetPrimaryBinding().GetInnerBinder(), secondaryBindingName, hub => hub.GetSecondaryBinding().GetInnerBinder());
		}
		secondaryBinding = result;
		return result;
	}

	public CallSiteBinding GetTertiaryBinding()
	{
		CallSiteBinding result = tertiaryBinding;
		if (result == null)
		{
			result = new CallSiteBinding(context, cellReference, GetPrimaryBinding(), GetPrimaryBinding().GetInnerBinder(), tertiaryBindingName, hub => hub.GetTertiaryBinding().GetInnerBinder());
		}
		tertiaryBinding = result;
		return result;
	}

	public CallSiteBinding GetSenaryBinding()
	{
		CallSiteBinding result = senaryBinding;
		if (result == null)
		{
			result = new CallSiteBinding(context, cellReference, GetPrimaryBinding(), GetPrimaryBinding().GetInnerBinder(), senaryBindingName, hub => hub.GetSenaryBinding().GetInnerBinder());
		}
		senaryBinding = result;
		return result;
	}

	public CallSiteBinding GetQuaternaryBinding()
	{
		CallSiteBinding result = quaternaryBinding;
		if (result == null)
		{
			result = new CallSiteBinding(context, cellReference, GetPrimaryBinding(), GetPrimaryBinding().GetInnerBinder(), quaternaryBindingName, hub => hub.GetQuaternaryBinding().GetInnerBinder());
		}
		quaternaryBinding = result;
		return result;
	}

	public CallSiteBinding GetQuinaryBinding()
	{
		CallSiteBinding result = quinaryBinding;
		if (result == null)
		{
			result = new CallSiteBinding(context, cellReference, GetPrimaryBinding(), GetPrimaryBinding().GetInnerBinder(), quinaryBindingName, hub => hub.GetQuinaryBinding().GetInnerBinder());
		}
		quinaryBinding = result;
		return result;
	}

	public CallSiteBinding GetSeptenaryBinding()
	{
		CallSiteBinding result = septenaryBinding;
		if (result == null)
		{
			result = new CallSiteBinding(context, cellReference, GetPrimaryBinding(), GetPrimaryBinding().GetInnerBinder(), septenaryBindingName, hub => hub.GetSeptenaryBinding().GetInnerBinder());
		}
		septenaryBinding = result;
		return result;
	}

	public SessionHolder GetSessionState()
	{
		SessionHolder result = sessionState;
		if (result == null)
		{
			// Unlike the other services, this holder is built from context.fvnw() rather than from
			// this hub's services.
			result = new SessionHolder(context, context.fvnw());
			// doqz comes from the runtime profile reached through context.fvnw().ezoz(), not
			// directly from this hub's own profile. It is set only when the holder is first
			// created.
			result.doqz = context.fvnw().ezoz().GetRuntimeProfile().GetScope();
		}
		sessionState = result;
		return result;
	}
}
