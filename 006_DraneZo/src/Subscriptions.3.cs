/*
 * Static entry points that each pass their arguments unchanged to a single Create, Bind or
 * BeginScope call and return the resulting IDisposable. The three nested classes only group these
 * methods: none keeps state, checks arguments or adds behavior. How arguments are owned and what
 * disposal does are therefore decided by the called factories. Callers keep the returned object
 * and are responsible for disposing it.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class Subscriptions
{
    internal static class ObserverSubscriptions
    {
        public static IDisposable SubscribeObserver(DocumentNode2 node, IMarkupFilter filter, Pair<ILongValued, ValueObserver> pair)
        {
            return ObserverSubscription.Create(node, filter, pair);
        }

        public static IDisposable SubscribeStream(DocumentNode2 node, MemoryStream stream)
        {
            return StreamSubscription.Create(node, stream);
        }

        public static IDisposable SubscribeTuples(DocumentNode2 node, List<Tuple<string, TupleKind, string>> items)
        {
            return TupleSubscription.Create(node, items);
        }

        public static IDisposable SubscribeFunc(Triple<ContentItem, FilterMode, Func<ContentItem, FilterMode, INodeIterator>> triple)
        {
            return FuncSubscription.Create(triple);
        }
    }

    internal static class ValueSubscriptions
    {
        public static IDisposable SubscribeTuple(object state, Tuple<object, DataSource> scope)
        {
            // Unlike the other entry points, this one opens a scope through ScopeFactory rather
            // than creating a subscription type.
            return ScopeFactory.BeginScope(state, scope);
        }

        public static IDisposable SubscribeBool(DocumentNode2 node, bool flag)
        {
            return BoolSubscription.Create(node, flag);
        }
    }

    internal static class StreamSubscriptions
    {
        public static IDisposable SubscribeStreamInput(DocumentNode2 node, Stream stream)
        {
            return StreamInputSubscription.Create(node, stream);
        }

        public static IDisposable SubscribeBytes(DataSource source, ByteHandler<Request, Url, Context, byte[]> handler)
        {
            // Binding goes through ObserverBinding and is keyed by the data source and handler
            // rather than by a document node.
            return ObserverBinding.Bind(source, handler);
        }

        public static IDisposable SubscribeEncoded(DocumentNode2 node, DataSource source, Stream stream, bool leaveOpen)
        {
            // leaveOpen is passed through as given; these methods never close or read the stream
            // themselves.
            return EncodedSubscription.Create(node, source, stream, leaveOpen);
        }

        public static IDisposable SubscribeDecoded(DocumentNode2 node, DataSource source, Stream stream, bool leaveOpen)
        {
            return DecodedSubscription.Create(node, source, stream, leaveOpen);
        }

        public static IDisposable SubscribeUintObject(Pair<uint, object> pair)
        {
            return UintObjectSubscription.Create(pair);
        }

        public static IDisposable SubscribeUintArray(Pair<bool, uint[]> pair, object state)
        {
            return UintArraySubscription.Create(pair, state);
        }

        public static IDisposable SubscribeBoolInt(bool flag, int count, DataSource source)
        {
            return BoolIntSubscription.Create(flag, count, source);
        }

        public static IDisposable SubscribeOzo(Pair<OptionValue, bool> pair)
        {
            // SubscribeOzo and SubscribeOzoBool take the same pair type but route to different
            // classes, OptionSubscription and OptionFlagSubscription, so swapping them changes
            // behavior.
            return OptionSubscription.Create(pair);
        }

        public static IDisposable SubscribeOzoBool(Pair<OptionValue, bool> pair)
        {
            return OptionFlagSubscription.Create(pair);
        }
    }
}
