/*
 * Base for request handlers that carry a render context and a shared session. Report either stops
 * processing by throwing, or records the error in the session's error list and continues,
 * depending on the session options.
 */
using System;

internal abstract class RequestHandlerBase : IReleasable {
    private RenderContext2 context;
    private SharedQueue session;
    public abstract void Release();
    internal abstract void OnError(System.Exception error);
    internal RenderContext2 GetContext() {
        return context;
    }
    internal void SetContext(RenderContext2 value) {
        context = value;
    }
    internal SharedQueue GetSession() {
        return session;
    }
    internal void SetSession(SharedQueue value) {
        session = value;
    }
    /// <summary>
    /// Needs a session that can be cast to ContextAccessor. When errors are not allowed to
    /// continue, it throws with the message alone. Otherwise it stores message and detail joined
    /// without a separator, and returns normally.
    /// </summary>
    internal virtual void Report(string message, string detail) {
        if (!((ContextAccessor)(object)GetSession()).GetOptions().ContinueOnError()) {
            throw new System.SystemException(message);
        }
        System.SystemException error = new System.SystemException(message + detail);
        ((ContextAccessor)(object)GetSession()).GetOptions().GetErrors().Add(error);
    }
}
