/// <summary>
/// Groups static entry points into three nested classes. Each entry point forwards its arguments
/// unchanged to exactly one factory or binder and returns the IDisposable it produces. None of
/// these methods keeps state, checks its arguments or disposes anything itself. Null handling,
/// argument validation and the meaning of disposal all rest with the called factory, and the
/// returned handle belongs to the caller.
/// </summary>
internal static class Subscriptions
{
    /// <summary>
    /// Entry points that take a document context, except BindDelegate, which takes only a delegate
    /// holder whose function builds a node iterator from a node and a filter.
    /// </summary>
    internal static class EventBindings
    {
        public static System.IDisposable BindMapped(DocumentContext context, ConversionState state, Pair<IPositionSource, Output> pair)
        {
            return SubscriptionFactory.Subscribe(context, state, pair);
        }
        public static System.IDisposable BindStream(DocumentContext context, System.IO.MemoryStream stream)
        {
            return StreamBinder.Bind(context, stream);
        }
        public static System.IDisposable BindTuples(DocumentContext context, System.Collections.Generic.List<System.Tuple<string, FormValue, string>> values)
        {
            // Forwards the list object itself to the scope factory; no copy is made here.
            return ScopeFactory2.StartScope(context, values);
        }
        public static System.IDisposable BindDelegate(DelegateHolder<Node3, Filter2, System.Func<Node3, Filter2, INodeIterator>> holder)
        {
            return DelegateBinder.Bind(holder);
        }
    }
    /// <summary>
    /// Entry points keyed by a tag object or a single boolean flag.
    /// </summary>
    internal static class ValueBindings
    {
        public static System.IDisposable BindTagged(object tag, System.Tuple<object, CreationContext> value)
        {
            return DisposableFactory.CreateScope(tag, value);
        }
        public static System.IDisposable BindFlag(DocumentContext context, bool flag)
        {
            return FlagBinder.Bind(context, flag);
        }
    }
    /// <summary>
    /// Despite the class name, only the first four methods take a stream or a byte writer. The rest
    /// take pairs, a flag with an index, or a scope kind.
    /// </summary>
    internal static class StreamBindings
    {
        public static System.IDisposable BindStreamSource(DocumentContext context, System.IO.Stream stream)
        {
            return StreamSourceBinder.Bind(context, stream);
        }
        public static System.IDisposable BindByteWriter(CreationContext creationContext, Quadruple<DocumentStream2, Hyperlink2, ContentTypeValue, byte[]> writer)
        {
            return ByteWriterBinder.Bind(creationContext, writer);
        }
        public static System.IDisposable BindStreamWithFlag(DocumentContext context, CreationContext creationContext, System.IO.Stream stream, bool flag)
        {
            return StreamWithFlagBinder.Bind(context, creationContext, stream, flag);
        }
        /// <summary>
        /// Same parameter list as BindStreamWithFlag. Callers choose between the two by name only,
        /// and this one goes to the export writer factory instead of the stream-with-flag binder.
        /// </summary>
        public static System.IDisposable BindStreamOptions(DocumentContext context, CreationContext creationContext, System.IO.Stream stream, bool flag)
        {
            return ExportWriterFactory.CreateWriter(context, creationContext, stream, flag);
        }
        public static System.IDisposable BindUintMapper(Pair<uint, object> pair)
        {
            return UintMapperBinder.Bind(pair);
        }
        /// <summary>
        /// The state object is passed alongside the pair, not inside it.
        /// </summary>
        public static System.IDisposable BindBoolMapper(Pair<bool, uint[]> pair, object state)
        {
            return BoolMapperBinder.Bind(pair, state);
        }
        public static System.IDisposable BindIndexed(bool flag, int index, CreationContext creationContext)
        {
            return IndexedBinder.Bind(flag, index, creationContext);
        }
        public static System.IDisposable BindPredicate(Pair<ScopeKind2, bool> pair)
        {
            return PredicateBinder.Bind(pair);
        }
        /// <summary>
        /// Takes the same pair type as BindPredicate but forwards it to a different binder.
        /// </summary>
        public static System.IDisposable BindPredicateAlt(Pair<ScopeKind2, bool> pair)
        {
            return PredicateAltBinder.Bind(pair);
        }
    }
}
