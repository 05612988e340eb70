/*
 * Holds mutable settings in nested option classes, reached through getters and setters, and hands
 * events to registered handlers. The constructor fills most groups with defaults, but the
 * pipeline, log sink, clock and enabled flag stay null or false until their setters run. GetClock
 * builds a TimeZoneDateParser from the time zone and culture on first use and keeps it, so those
 * two must be set before that first call. Publish passes a Context6 to each handler, adds a trace
 * callback when tracing is on, and then attaches a TraceRecord built with the trace sink.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;

internal sealed class Query2
{
    /// <summary>
    /// Built lazily by GetClock; SetClock(null) clears it so the next GetClock rebuilds it from the
    /// current time zone and culture.
    /// </summary>
    private ITimeZoneSource clock;
    
    /// <summary>
    /// Run in list order by Publish; GetHandlers hands out this same list, so adding to the
    /// returned list registers a handler.
    /// </summary>
    private List<Action<Context6>> handlers;
    
    /// <summary>
    /// Left null by the constructor; only WithPipeline assigns it.
    /// </summary>
    private ErrorHandler pipeline;
    
    /// <summary>
    /// Like the other option groups below, each Query2 gets its own new instance from the
    /// constructor, so changing one Query2's policy leaves other instances alone.
    /// </summary>
    private Query2.RetryPolicy retryPolicy;
    
    private Query2.SerializerSettings serializerSettings;
    
    private Query2.QueryOptions queryOptions;
    
    private Query2.ObjectFactory factory;
    
    private Query2.TraceOptions traceOptions;
    
    /// <summary>
    /// Not set by the constructor, so it starts false; SetEnabled is its only writer.
    /// </summary>
    private bool enabled;
    
    /// <summary>
    /// Read once when the type initializes, so a later change to CultureInfo.CurrentCulture does
    /// not reach new instances; CurrentCulture is per thread, so the value comes from the thread
    /// that runs that initialization.
    /// </summary>
    private static readonly CultureInfo DefaultCulture = CultureInfo.CurrentCulture;
    
    private CultureInfo culture;
    
    /// <summary>
    /// Also captured once at type initialization and shared by every instance as its starting time
    /// zone.
    /// </summary>
    private static readonly TimeZoneInfo DefaultTimeZone = TimeZoneInfo.Local;
    
    private TimeZoneInfo timeZone;
    
    /// <summary>
    /// Starts as EmptyLookup.Instance rather than null.
    /// </summary>
    private IMatcher host;
    
    private bool ready;
    
    private Query2.BufferOptions bufferOptions;
    
    /// <summary>
    /// Null until SetLogSink assigns it.
    /// </summary>
    private LogWriter2 logSink;
    
    /// <summary>
    /// Culture and time zone are set here, before any GetClock call can read them to build the
    /// clock; the clock itself is not built yet.
    /// </summary>
    public Query2()
    {
        this.SetHandlers(new List<Action<Context6>>());
        this.SetRetryPolicy(new Query2.RetryPolicy());
        this.SetSerializerSettings(new Query2.SerializerSettings());
        this.SetQueryOptions(new Query2.QueryOptions());
        this.SetFactory(new Query2.ObjectFactory());
        this.SetTraceOptions(new Query2.TraceOptions());
        this.SetCulture(Query2.DefaultCulture);
        this.SetTimeZone(Query2.DefaultTimeZone);
        this.SetHost(EmptyLookup.Instance);
        this.SetReady(true);
        this.SetBufferOptions(new Query2.BufferOptions());
    }
    
    internal List<Action<Context6>> GetHandlers(
    )
    {
        return this.handlers;
    }
    
    internal void SetHandlers(
      List<Action<Context6>> a
    )
    {
        this.handlers = a;
    }
    
    internal Query2.RetryPolicy GetRetryPolicy(
    )
    {
        return this.retryPolicy;
    }
    
    private void SetRetryPolicy(
      Query2.RetryPolicy a
    )
    {
        this.retryPolicy = a;
    }
    
    internal Query2.SerializerSettings GetSerializerSettings(
    )
    {
        return this.serializerSettings;
    }
    
    private void SetSerializerSettings(
      Query2.SerializerSettings a
    )
    {
        this.serializerSettings = a;
    }
    
    internal Query2.QueryOptions GetQueryOptions(
    )
    {
        return this.queryOptions;
    }
    
    private void SetQueryOptions(
      Query2.QueryOptions a
    )
    {
        this.queryOptions = a;
    }
    
    internal Query2.ObjectFactory GetFactory(
    )
    {
        return this.factory;
    }
    
    internal void SetFactory(
      Query2.ObjectFactory a
    )
    {
        this.factory = a;
    }
    
    internal Query2.TraceOptions GetTraceOptions(
    )
    {
        return this.traceOptions;
    }
    
    private void SetTraceOptions(
      Query2.TraceOptions a
    )
    {
        this.traceOptions = a;
    }
    
    internal bool IsEnabled(
    )
    {
        return this.enabled;
    }
    
    internal void SetEnabled(
      bool a
    )
    {
        this.enabled = a;
    }
    
    internal CultureInfo GetCulture(
    )
    {
        return this.culture;
    }
    
    internal void SetCulture(
      CultureInfo a
    )
    {
        this.culture = a;
    }
    
    /// <summary>
    /// Creates the parser only while clock is null, then reuses it: SetTimeZone(utc) made before
    /// the first call gives a UTC parser, but the same call made afterwards changes nothing until
    /// SetClock(null) forces a rebuild.
    /// </summary>
    internal ITimeZoneSource GetClock(
    )
    {
        if(this.clock == null)
            this.clock = new TimeZoneDateParser(this.GetTimeZone(), this.GetCulture());
        return this.clock;
    }
    
    internal void SetClock(
      ITimeZoneSource a
    )
    {
        this.clock = a;
    }
    
    internal TimeZoneInfo GetTimeZone(
    )
    {
        return this.timeZone;
    }
    
    internal void SetTimeZone(
      TimeZoneInfo a
    )
    {
        this.timeZone = a;
    }
    
    internal IMatcher GetHost(
    )
    {
        return this.host;
    }
    
    internal void SetHost(
      IMatcher a
    )
    {
        this.host = a;
    }
    
    internal ErrorHandler GetPipeline(
    )
    {
        return this.pipeline;
    }
    
    /// <summary>
    /// Returns this so the call can be chained, as in new Query2().WithPipeline(h); it is the only
    /// public setter on Query2.
    /// </summary>
    public Query2 WithPipeline(
      ErrorHandler a
    )
    {
        this.pipeline = a;
        return this;
    }
    
    internal bool IsReady(
    )
    {
        return this.ready;
    }
    
    internal void SetReady(
      bool a
    )
    {
        this.ready = a;
    }
    
    internal Query2.BufferOptions GetBufferOptions(
    )
    {
        return this.bufferOptions;
    }
    
    internal void SetBufferOptions(
      Query2.BufferOptions a
    )
    {
        this.bufferOptions = a;
    }
    
    internal LogWriter2 GetLogSink(
    )
    {
        return this.logSink;
    }
    
    internal void SetLogSink(
      LogWriter2 a
    )
    {
        this.logSink = a;
    }
    
    /// <summary>
    /// Handlers run first, in registration order, with no try around them, so an exception from one
    /// skips the handlers after it and both trace steps.
    /// </summary>
    internal void Publish(
      Context6 a
    )
    {
        foreach(Action<Context6> action in this.GetHandlers())
            action(a);
        // Only with tracing on: passes to a.fiuc().dash().fkmx a callback, named by a decoded
        // string, that takes its first argument c, runs it through Checks.gapq and returns what
        // a.fiwc().fiyy gives for that string.
        if (this.GetTraceOptions().IsEnabled())
            a.fiuc().dash().fkmx(StringDecoder2.GetString(1579512452), new ValueDescriptor(new CallbackFunction(a, StringDecoder2.GetString(1579512452), (b, c) =>
            {
                string field = Checks.gapq(MfnArrayExtensions.ElementAt(c, 0));
                return a.fiwc().fiyy(field);
            }, 0, BindingFlags2.AllForbidden), BindingFlags2.AllForbidden));
        // Runs whether or not tracing is on, handing the context and the current sink to a new
        // TraceRecord; by default that sink is UnsupportedProvider.Instance.
        a.fiwd(new Context6.TraceRecord(a, this.GetTraceOptions().GetSink()));
    }
    
    /// <summary>
    /// Answers false for every exception; SerializerSettings.DefaultExceptionFilter wraps it as the
    /// default filter.
    /// </summary>
    private static bool IgnoreException(
      Exception a
    )
    {
        return false;
    }
    
    /// <summary>
    /// Groups rule scopes and limits; the constructor sets both counters to -1, a 10-second timeout
    /// and the largest uint as the byte limit.
    /// </summary>
    internal sealed class RetryPolicy
    {
        private List<ScopeBase> rules;
        
        private int maxRetries;
        
        private int backoffIndex;
        
        private TimeSpan timeout;
        
        private uint maxBytes;
        
        public RetryPolicy()
        {
            this.SetRules(new List<ScopeBase>());
            this.SetMaxRetries(-1);
            this.SetBackoffIndex(-1);
            this.SetTimeout(TimeSpan.FromSeconds(10.0));
            // uint.MaxValue is 4294967295, the widest limit the type allows.
            this.SetMaxBytes(uint.MaxValue);
        }
        
        public List<ScopeBase> GetRules(
        )
        {
            return this.rules;
        }
        
        /// <summary>
        /// Private, so the rules list is fixed at construction and callers add to the instance they
        /// get from GetRules instead.
        /// </summary>
        private void SetRules(
          List<ScopeBase> a
        )
        {
            this.rules = a;
        }
        
        public int GetMaxRetries(
        )
        {
            return this.maxRetries;
        }
        
        /// <summary>
        /// No range check: any int, including the default -1, is stored as given.
        /// </summary>
        public void SetMaxRetries(
          int a
        )
        {
            this.maxRetries = a;
        }
        
        public int GetBackoffIndex(
        )
        {
            return this.backoffIndex;
        }
        
        public void SetBackoffIndex(
          int a
        )
        {
            this.backoffIndex = a;
        }
        
        public TimeSpan GetTimeout(
        )
        {
            return this.timeout;
        }
        
        public void SetTimeout(
          TimeSpan a
        )
        {
            this.timeout = a;
        }
        
        public uint GetMaxBytes(
        )
        {
            return this.maxBytes;
        }
        
        public void SetMaxBytes(
          uint a
        )
        {
            this.maxBytes = a;
        }
    }
    
    /// <summary>
    /// Groups serialization switches and callbacks; the flags the constructor does not touch
    /// (indented, ignoreNulls, useCamelCase, emitTypeInfo, sortKeys) start false, and formatter
    /// starts null.
    /// </summary>
    internal sealed class SerializerSettings
    {
        private bool indented;
        
        private bool ignoreNulls;
        
        private bool useCamelCase;
        
        private bool enabled;
        
        private bool emitTypeInfo;
        
        private List<Type> knownTypes;
        
        private List<ITypeResolver4> converters;
        
        private bool sortKeys;
        
        private Query2.NameResolver nameResolver;
        
        private Query2.ExceptionFilter exceptionFilter;
        
        private ValueKinds reader;
        
        /// <summary>
        /// Public field, not a property; the default ignores its ArrayObject argument and returns a
        /// fresh empty ExpandoObject, which implements IDictionary&lt;string, object&gt;.
        /// </summary>
        public Func<ArrayObject, IDictionary<string, object>> ExpandoFactory;
        
        /// <summary>
        /// Default returns null for every context, type and argument array.
        /// </summary>
        public Func<Context6, Type, ScriptValue2[], object> ValueCreator;
        
        /// <summary>
        /// One shared delegate instance over IgnoreException, given to every new
        /// SerializerSettings.
        /// </summary>
        internal static readonly Query2.ExceptionFilter DefaultExceptionFilter = new Query2.ExceptionFilter(Query2.IgnoreException);
        
        private Func<object, string> formatter;
        
        private DateTimeKind dateTimeKind;
        
        private bool trimStrings;

        /// <summary>
        /// The two lambdas at the top are assigned straight to the public fields; the rest goes
        /// through setters, leaving enabled and trimStrings true and the reader at
        /// ValueKinds.String.
        /// </summary>
        public SerializerSettings()
        {
            this.ExpandoFactory = a => new ExpandoObject();
            this.ValueCreator = (a, b, c) => null;
            this.SetEnabled(true);
            this.SetKnownTypes(new List<Type>());
            this.SetConverters(new List<ITypeResolver4>());
            // Default resolver returns null for any context, object and name.
            this.SetNameResolver((a, b, c) => null);
            this.SetExceptionFilter(Query2.SerializerSettings.DefaultExceptionFilter);
            this.SetReader(ValueKinds.String);
            this.SetDateTimeKind(DateTimeKind.Utc);
            this.SetTrimStrings(true);
        }
        
        public bool IsIndented(
        )
        {
            return this.indented;
        }
        
        public void SetIndented(
          bool a
        )
        {
            this.indented = a;
        }
        
        public bool GetIgnoreNulls(
        )
        {
            return this.ignoreNulls;
        }
        
        public void SetIgnoreNulls(
          bool a
        )
        {
            this.ignoreNulls = a;
        }
        
        public bool GetUseCamelCase(
        )
        {
            return this.useCamelCase;
        }
        
        public void SetUseCamelCase(
          bool a
        )
        {
            this.useCamelCase = a;
        }
        
        public bool IsEnabled(
        )
        {
            return this.enabled;
        }
        
        public void SetEnabled(
          bool a
        )
        {
            this.enabled = a;
        }
        
        public bool GetEmitTypeInfo(
        )
        {
            return this.emitTypeInfo;
        }
        
        public void SetEmitTypeInfo(
          bool a
        )
        {
            this.emitTypeInfo = a;
        }
        
        public List<Type> GetKnownTypes(
        )
        {
            return this.knownTypes;
        }
        
        /// <summary>
        /// Private like SetConverters, so both lists keep the instance made in the constructor and
        /// are filled through their getters.
        /// </summary>
        private void SetKnownTypes(
          List<Type> a
        )
        {
            this.knownTypes = a;
        }
        
        public List<ITypeResolver4> GetConverters(
        )
        {
            return this.converters;
        }
        
        private void SetConverters(
          List<ITypeResolver4> a
        )
        {
            this.converters = a;
        }
        
        public bool GetSortKeys(
        )
        {
            return this.sortKeys;
        }
        
        public void SetSortKeys(
          bool a
        )
        {
            this.sortKeys = a;
        }
        
        public Query2.NameResolver GetNameResolver(
        )
        {
            return this.nameResolver;
        }
        
        public void SetNameResolver(
          Query2.NameResolver a
        )
        {
            this.nameResolver = a;
        }
        
        public Query2.ExceptionFilter GetExceptionFilter(
        )
        {
            return this.exceptionFilter;
        }
        
        public void SetExceptionFilter(
          Query2.ExceptionFilter a
        )
        {
            this.exceptionFilter = a;
        }
        
        public ValueKinds GetReader(
        )
        {
            return this.reader;
        }
        
        public void SetReader(
          ValueKinds a
        )
        {
            this.reader = a;
        }
        
        public Func<object, string> GetFormatter(
        )
        {
            return this.formatter;
        }
        
        public void SetFormatter(
          Func<object, string> a
        )
        {
            this.formatter = a;
        }
        
        public DateTimeKind GetDateTimeKind(
        )
        {
            return this.dateTimeKind;
        }
        
        public void SetDateTimeKind(
          DateTimeKind a
        )
        {
            this.dateTimeKind = a;
        }
        
        public bool GetTrimStrings(
        )
        {
            return this.trimStrings;
        }
        
        public void SetTrimStrings(
          bool a
        )
        {
            this.trimStrings = a;
        }
    }
    
    /// <summary>
    /// Capacity starts at 64; SetCapacity stores any int, zero or negative included, without a
    /// check.
    /// </summary>
    internal sealed class BufferOptions
    {
        private int capacity;
        
        public BufferOptions()
        {
            this.SetCapacity(64);
        }
        
        public int GetCapacity(
        )
        {
            return this.capacity;
        }
        
        public void SetCapacity(
          int a
        )
        {
            this.capacity = a;
        }
    }
    
    /// <summary>
    /// Tracing starts off because enabled is left false; the sink starts as
    /// UnsupportedProvider.Instance, so Publish has a non-null sink to pass unless SetSink(null) is
    /// called.
    /// </summary>
    internal sealed class TraceOptions
    {
        private bool enabled;
        
        private IConverterPair sink;
        
        public TraceOptions()
        {
            this.SetSink(UnsupportedProvider.Instance);
        }
        
        public bool IsEnabled(
        )
        {
            return this.enabled;
        }
        
        public void SetEnabled(
          bool a
        )
        {
            this.enabled = a;
        }
        
        public IConverterPair GetSink(
        )
        {
            return this.sink;
        }
        
        public void SetSink(
          IConverterPair a
        )
        {
            this.sink = a;
        }
    }
    
    /// <summary>
    /// The default creator ignores its Context6 and returns a new QueryExecutor2 on each call;
    /// SetCreator replaces it with any factory of the same shape.
    /// </summary>
    internal sealed class ObjectFactory
    {
        private Func<Context6, QueryExecutor2> creator;
        
        public ObjectFactory()
        {
            this.SetCreator(a => new QueryExecutor2());
        }
        
        internal Func<Context6, QueryExecutor2> GetCreator(
        )
        {
            return this.creator;
        }
        
        internal void SetCreator(
          Func<Context6, QueryExecutor2> a
        )
        {
            this.creator = a;
        }
    }
    
    /// <summary>
    /// Strict starts false and both enum values start at None.
    /// </summary>
    internal sealed class QueryOptions
    {
        private bool strict;
        
        private ExecutionMode2 filter;
        
        private DispatchOutcome sortOrder;
        
        public QueryOptions()
        {
            this.SetFilter(ExecutionMode2.None);
            this.SetSortOrder(DispatchOutcome.None);
        }
        
        public bool IsStrict(
        )
        {
            return this.strict;
        }
        
        public void SetStrict(
          bool a
        )
        {
            this.strict = a;
        }
        
        public ExecutionMode2 GetFilter(
        )
        {
            return this.filter;
        }
        
        public void SetFilter(
          ExecutionMode2 a
        )
        {
            this.filter = a;
        }
        
        public DispatchOutcome GetSortOrder(
        )
        {
            return this.sortOrder;
        }
        
        public void SetSortOrder(
          DispatchOutcome a
        )
        {
            this.sortOrder = a;
        }
    }
    
    /// <summary>
    /// Callback shapes for the settings: ExceptionFilter is the type of the exception filter and
    /// NameResolver that of the name resolver.
    /// </summary>
    internal delegate ArrayObject ObjectReader(
      Context6 p0,
      object p1,
      Type p2);

    internal delegate bool ExceptionFilter(
      Exception p0);

    internal delegate ScriptValue2 NameResolver(
      Context6 p0,
      object p1,
      string p2);
}
