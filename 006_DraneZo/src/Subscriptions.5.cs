/*
 * Static factory methods that return IDisposable subscriptions, grouped into observer, service and
 * stream bindings. Each method passes its arguments unchanged to one binder's Create or Bind call
 * and returns that result as-is. Because of this, what disposing a subscription does and which
 * arguments are accepted are decided inside the binders.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class Subscriptions
{
    internal static class ObserverBindings
    {
        /// <summary>
        /// The filter's bool and int type arguments have to match the ValueFilter that
        /// SubscriptionFactory.Create expects, or this does not compile.
        /// </summary>
        public static IDisposable CreateSubscription(ObservableSource source, DomDocument document, ValueFilter<bool, int> filter)
        {
            var value = SubscriptionFactory.Create(source, document, filter);
            return value;
        }

        public static IDisposable CreateConditionalSubscription(IGraphicsContext2 context, Func<bool> condition)
        {
            var value = ConditionalBinder.Bind(context, condition);
            return value;
        }

        public static IDisposable CreateSimpleSubscription(IGraphicsContext2 context)
        {
            var value = SimpleBinder.Bind(context);
            return value;
        }
    }

    internal static class ServiceBindings
    {
        /// <summary>
        /// The target is typed as object, so any value compiles here; ServiceBinder.Bind decides
        /// what it accepts.
        /// </summary>
        public static IDisposable CreateServiceSubscription(object target, IServiceProvider serviceProvider)
        {
            var value = ServiceBinder.Bind(target, serviceProvider);
            return value;
        }
    }

    internal static class StreamBindings
    {
        public static IDisposable CreateLinkedSubscription(IGraphicsContext2 context, ObservableSource source)
        {
            var value = LinkBinder.Bind(context, source);
            return value;
        }

        public static IDisposable CreateStreamSubscription(DomDocument document, Stream stream, IGraphicsContext2 context)
        {
            var value = StreamBinder.Bind(document, stream, context);
            return value;
        }

        /// <summary>
        /// Binds a whole list of documents against one shared stream and context, where
        /// CreateStreamSubscription binds a single document.
        /// </summary>
        public static IDisposable CreateListStreamSubscription(List<DomDocument> documents, Stream stream, IGraphicsContext2 context)
        {
            var value = ListStreamBinder.Bind(documents, stream, context);
            return value;
        }

        public static IDisposable CreateBufferSubscription(DomDocument document, BufferSink sink, byte[] buffer)
        {
            // The caller's buffer array is passed on directly, and no copy is made at this level.
            var value = BufferBinder.Bind(document, sink, buffer);
            return value;
        }
    }
}
