/*
 * Groups two thin entry points that return IDisposable scopes, one built from a stream and two
 * flags and the other from a document and print session, each passing its arguments straight to
 * its factory.
 */
using System;
using System.IO;
using System.Security;

internal static class DisposableFactories {

    internal static class StreamScopes {

        public static IDisposable CreateStreamScope(bool pauseLayoutHintScope, bool enableSuspendedResume, Stream result) {
            return StreamScopeFactory.aplf(pauseLayoutHintScope, enableSuspendedResume, result);
        }
    }

    internal static class ObjectScopes {

        public static IDisposable CreateObjectScope(DomDocument outputStream, IPrintSession metadata) {
            return ScopeFactory6.CreateScope(outputStream, metadata);
        }
    }
}
