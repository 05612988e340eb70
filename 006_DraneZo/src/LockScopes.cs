/*
 * Two factory methods pass their arguments unchanged to session helpers and return the resulting
 * IDisposable, so callers can scope a lock or a stream with a using block.
 */
using global::System;
using global::System.IO;
using global::System.Collections.Generic;

internal static class ScopeFactories
{
    internal static class LockScopes
    {
        public static IDisposable AcquireLock(LockTarget target, IGraphicsCanvas canvas)
        {
            return LockSession.cfje(target, canvas);
        }
    }

    internal static class StreamScopes
    {
        public static IDisposable OpenStreamScope(bool firstFlag, bool secondFlag, Stream stream)
        {
            return StreamSession.fznr(firstFlag, secondFlag, stream);
        }
    }
}
