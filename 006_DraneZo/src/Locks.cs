/*
 * Groups static forwarding methods into Documents, Iteration and Services; each passes its
 * arguments unchanged to a factory and returns that factory's IDisposable. RenderableEnumerator
 * wraps Iteration.CreateSubscription in a using block, so that subscription is disposed as soon as
 * its constructor finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class Locks
{
    internal static class Documents
    {
        public static IDisposable Subscribe(IPrintSession session, DisposableBase2 target)
        {
            return SubscriptionHelper.Subscribe(session, target);
        }

        public static IDisposable CreateDocumentScope(DomDocument document, Stream stream, IPrintSession session)
        {
            return ScopeFactory7.CreateScope(document, stream, session);
        }

        public static IDisposable CreateSessionScope(List<DomDocument> documents, Stream stream, IPrintSession session)
        {
            return SessionFactory.CreateSession(documents, stream, session);
        }

        public static IDisposable CreateRecordScope(DomDocument document, DocumentSession2 session, byte[] data)
        {
            return RecordScopeFactory.CreateRecordScope(document, session, data);
        }
    }

    internal static class Iteration
    {
        /// <summary>
        /// RenderableEnumerator passes its own counter pair here and later reads and decrements the
        /// same instance in MoveNext.
        /// </summary>
        public static IDisposable CreateSubscription(DisposableBase2 target, DomDocument document, Pair2<bool, int> counter)
        {
            return SubscriptionBuilder.CreateSubscription(target, document, counter);
        }

        /// <summary>
        /// The condition is handed over as an unevaluated delegate.
        /// </summary>
        public static IDisposable BeginScope(IPrintSession session, Func<bool> condition)
        {
            return ScopeFactory.BeginScope(session, condition);
        }

        public static IDisposable CreateScope(IPrintSession session)
        {
            return DisposableFactory2.CreateScope(session);
        }
    }

    internal static class Services
    {
        public static IDisposable CreateServiceScope(object owner, IServiceProvider serviceProvider)
        {
            return ScopeFactory4.CreateScope(owner, serviceProvider);
        }
    }
}
