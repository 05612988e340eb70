internal partial struct NativeBridge : global::IExpressionEvaluator4
{
    private NativeBridge(long first, long second, long third)
    {
        InvokeScript(null, 35f, 0, 23.45f, first.ToString(), "CachingRemoteOAIPMHClient", "Data Directory: ", 234f, false);
    }

    /// <summary>
    /// Creating this instance runs the private constructor once, when the type is first
    /// initialized.
    /// </summary>
    private static readonly object initializer = new NativeBridge(850921394199110691L, 206660429436363589L, 379858084183290896L);

    private sealed partial class FunctionRegistry : global::System.Collections.Generic.Dictionary<global::HandlerId, NativeBridge.Invoker>
    {
        /// <summary>
        /// Maps each HandlerId to one invoker. Dictionary.Add throws on a duplicate key, so each id
        /// may be registered only once.
        /// </summary>
        private FunctionRegistry()
        {
            // The ??= keeps a delegate already cached in CallbackCache and creates one only when
            // the field is still null.
            this.Add(global::HandlerId.ConfigureTelemetry, NativeBridge.Invoker.Wrap(CallbackCache.DefaultCallback ??= new global::System.Func<object[], object>(CallbackCache.Instance2.ConfigureTelemetry)));

            this.Add(global::HandlerId.ShutdownRuntime, NativeBridge.Invoker.Wrap(CallbackCache.InitCallback ??= new global::System.Func<object[], object>(CallbackCache.Instance2.ShutdownRuntime)));

            this.Add(global::HandlerId.GetDecimalSetting, NativeBridge.Invoker.Wrap(CallbackCache.NumberCallback ??= new global::System.Func<object[], object>(CallbackCache.Instance2.GetDecimalSetting)));

            this.Add(global::HandlerId.GetLongSetting, NativeBridge.Invoker.Wrap(CallbackCache.ReadCallback ??= new global::System.Func<object[], object>(CallbackCache.Instance2.GetLongSetting)));

            // This handler is built inline and never cached. The unboxing cast needs args[0] to be
            // a boxed decimal; any other type throws InvalidCastException.
            this.Add(global::HandlerId.SetDecimalSetting, NativeBridge.Invoker.Wrap(new global::System.Func<object[], object>(args =>
            {
                global::RuntimeSettings.SetDecimalSetting((decimal)args[0]);

                return 0;
            })));

            this.Add(global::HandlerId.FlushRuntime, NativeBridge.Invoker.Wrap(CallbackCache.SecondCallback ??= new global::System.Func<object[], object>(CallbackCache.Instance2.FlushRuntime)));

            this.Add(global::HandlerId.SetLongSetting, NativeBridge.Invoker.Wrap(CallbackCache.ThirdCallback ??= new global::System.Func<object[], object>(CallbackCache.Instance2.SetLongSetting)));

            this.Add(global::HandlerId.Custom, NativeBridge.Invoker.Wrap(CallbackCache.FourthCallback ??= new global::System.Func<object[], object>(CallbackCache.Instance2.HandleCustom)));
        }

        public static readonly FunctionRegistry Instance = new FunctionRegistry();

        internal sealed class TelemetryContext
        {
            public Microsoft.Extensions.Logging.ILogger Logger;
            public System.Diagnostics.Metrics.Meter Meter2;
            public System.Diagnostics.ActivitySource ActivitySource2;
            public System.Action<global::ILogSink> Listener;

            internal void Configure(global::ServiceCollection services)
            {
                // The listener is created on the first Configure call and then reused. It reads
                // Logger, Meter2 and ActivitySource2 when it runs, not when it is created.
                System.Action<global::ILogSink> action = this.Listener ??= new System.Action<global::ILogSink>(manager =>
                {
                    if (this.Logger != null)
                    {
                        manager.WithLogger(this.Logger);
                    }

                    if (this.Meter2 != null)
                    {
                        // Each step runs only for a field that is set, so a null logger, meter or
                        // source leaves the sink's matching state alone.
                        manager.Clear();
                    }

                    if (this.ActivitySource2 != null)
                    {
                        manager.Reset();
                    }
                });

                // The calls nest, so telemetry is added first, then the logger, the meter and the
                // activity source, each registered as transient.
                global::ServiceCollectionExtensions.AddTransient<global::System.Diagnostics.ActivitySource>(
                    global::ServiceCollectionExtensions.AddTransient<global::System.Diagnostics.Metrics.Meter>(
                        global::ServiceCollectionExtensions.AddTransient<global::Microsoft.Extensions.Logging.ILogger>(
                            global::TelemetryExtensions.AddTelemetry(services, action),
                            this.Logger),
                        this.Meter2),
                    this.ActivitySource2);
            }
        }

        [global::System.Serializable]
        internal sealed partial class CallbackCache
        {
            public static readonly CallbackCache Instance2 = new CallbackCache();
            public static global::System.Func<object[], object> DefaultCallback;
            public static global::System.Func<object[], object> InitCallback;
            public static global::System.Func<object[], object> NumberCallback;
            public static global::System.Func<object[], object> ReadCallback;
            public static global::System.Func<object[], object> ExtraCallback;
            public static global::System.Func<object[], object> SecondCallback;
            public static global::System.Func<object[], object> ThirdCallback;
            public static global::System.Func<object[], object> FourthCallback;

            /// <summary>
            /// args needs at least three elements or indexing throws. An argument of the wrong type
            /// becomes null through "as" instead of throwing.
            /// </summary>
            internal object ConfigureTelemetry(object[] args)
            {
                var contract = new TelemetryContext();
                contract.Logger = args[0] as global::Microsoft.Extensions.Logging.ILogger;
                contract.Meter2 = args[1] as global::System.Diagnostics.Metrics.Meter;
                contract.ActivitySource2 = args[2] as global::System.Diagnostics.ActivitySource;
                global::ServiceHub.Configure(new global::System.Action<global::ServiceCollection>(contract.Configure));

                return 0;
            }

            internal object ShutdownRuntime(object[] args)
            {
                global::RuntimeSettings.ShutdownRuntime();

                return 0;
            }

            internal object GetDecimalSetting(object[] args)
            {
                return global::RuntimeSettings.GetDecimalSetting();
            }

            internal object GetLongSetting(object[] args)
            {
                return global::RuntimeSettings.GetLongSetting();
            }

            internal object FlushRuntime(object[] args)
            {
                global::RuntimeSettings.FlushRuntime();

                return 0;
            }

            internal object SetLongSetting(object[] args)
            {
                // Unboxing needs an exact boxed long; a boxed int in args[0] throws
                // InvalidCastException.
                global::RuntimeSettings.SetLongSetting((long)args[0]);

                return 0;
            }
        }
    }

    private sealed class Invoker
    {
        private readonly global::System.Func<object[], object> method;

        private Invoker(global::System.Func<object[], object> method)
        {
            this.method = method;
        }

        public static NativeBridge.Invoker Wrap(global::System.Func<object[], object> method)
        {
            return new NativeBridge.Invoker(method);
        }

        public object Call(object[] args)
        {
            return this.method(args);
        }
    }

    public object Invoke(global::HandlerId member, params object[] args)
    {
        // The indexer throws KeyNotFoundException for any id that was not registered in
        // FunctionRegistry.
        var method = NativeBridge.FunctionRegistry.Instance[member];

        return method.Call(args);
    }

    public object InvokeScript(global::IExpressionEvaluator4 evaluator, float scale, int index, float offset, string first, string second, string third, float weight, bool flag)
    {
        // args[0] holds a boxed copy of this struct, so the executed code works on that copy, not
        // on this instance.
        var args = new object[]
        {
                this,
                evaluator,
                scale,
                index,
                offset,
                first,
                second,
                third,
                weight,
                flag
        };

        var options = global::ResourceLoader7.CreateInvoker();

        var stream = global::ResourceLoader7.OpenStream();

        try
        {
            return options.Execute(stream, "E,KE+Ci+'.", args);
        }
        finally
        {
            // Copying the box back in finally keeps any change made to args[0], even when Execute
            // throws. The cast throws if args[0] was replaced with another type.
            this = (NativeBridge)args[0];
        }
    }
}
