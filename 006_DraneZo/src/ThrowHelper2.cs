/*
 * Static helpers that build and throw exceptions. Every method throws except CreateAvError and
 * CreateAtError, which return a SourceBinding for the caller to use. The WrappedException2 helpers
 * pick an error kind from the state's config, and several of them also attach a source location
 * taken from the current connection when one is available.
 */
using System;
using System.Runtime.ExceptionServices;

internal static class ThrowHelper2
{
    public static void ThrowError(ContextState state, string message)
    {
        // The error kind comes from the config's gmar(); no location is attached, unlike
        // ThrowErrorWithCause.
        throw new WrappedException2(state.GetConfig().gmar(), message);
    }

    public static void ThrowErrorWithCause(ContextState state, string message, SourceRange location)
    {
        throw new WrappedException2(state.GetConfig().gmar(), message).WithLocation(location);
    }

    public static void ThrowArgument(string message)
    {
        // Delegates with a null parameter name.
        ThrowArgumentNamed(message, null);
    }

    public static void ThrowArgumentNamed(string message, string paramName)
    {
        throw new ArgumentException(message, paramName);
    }

    public static void ThrowForNode(ContextState state, Reference reference)
    {
        // The reference's key text becomes the message, or null when the reference or its key is
        // null.
        ThrowWithSuffix(state, reference?.GetKey() != null ? reference.GetKey().ToString() : null);
    }

    public static void ThrowWithSuffix(ContextState state, string message)
    {
        // A suffix from StringDecoder2 is appended only to a non-null message; null stays null.
        string text = message != null ? message + StringDecoder2.GetString(1580890907) : null;
        ThrowNodeError(state, text);
    }

    public static void ThrowNodeError(ContextState state, string message)
    {
        SourceRange location;
        // The location comes from the connection's fivk() result when it exists, otherwise from an
        // empty default SourceRange; ThrowNotAllowed and ThrowNotAvailable repeat this lookup and
        // differ only in the config kind they pass.
        if (state.GetConnection().fkmm().fivk() != null)
        {
            location = state.GetConnection().fkmm().fivk().gpjz;
        }
        else
        {
            location = default(SourceRange);
        }
        throw new WrappedException2(state.GetConfig().gmau(), message).WithLocation(location);
    }

    public static void ThrowMismatch(string message, ElementBase element)
    {
        throw new TargetHolder(message, element);
    }

    public static void ThrowNotAllowed(ContextState state, string message)
    {
        SourceRange location;
        if (state.GetConnection().fkmm().fivk() != null)
        {
            location = state.GetConnection().fkmm().fivk().gpjz;
        }
        else
        {
            location = default(SourceRange);
        }
        throw new WrappedException2(state.GetConfig().gmas(), message).WithLocation(location);
    }

    public static void ThrowNotAvailable(ContextState state, string message)
    {
        SourceRange location;
        if (state.GetConnection().fkmm().fivk() != null)
        {
            location = state.GetConnection().fkmm().fivk().gpjz;
        }
        else
        {
            location = default(SourceRange);
        }
        throw new WrappedException2(state.GetConfig().gmat(), message).WithLocation(location);
    }

    public static SourceBinding CreateAvError(ContextState state, string message)
    {
        return new SourceBinding(state.GetConfig().gmav(), message);
    }

    public static SourceBinding CreateAtError(ContextState state, string message)
    {
        // Same kind as ThrowNotAvailable, but returned without a location so the caller decides
        // when to throw.
        return new SourceBinding(state.GetConfig().gmat(), message);
    }

    public static void ThrowNotImplemented(string message)
    {
        throw new NotImplementedException(message);
    }

    public static void ThrowOutOfRange(string paramName, string message)
    {
        throw new ArgumentOutOfRangeException(paramName, message);
    }

    public static void ThrowTimeout()
    {
        throw new TimeoutException();
    }

    public static void ThrowUnspecified()
    {
        throw new dqr();
    }

    public static void ThrowOutOfRangeDefault()
    {
        throw new ArgumentOutOfRangeException();
    }

    public static void ThrowNotSupported(string message)
    {
        throw new NotSupportedException(message);
    }

    public static void ThrowInvalidOperation(string message, Exception innerException)
    {
        throw new InvalidOperationException(message, innerException);
    }

    public static void ThrowDwi(ScriptValue2 value)
    {
        throw new WrappedErrorException(value);
    }

    public static void ThrowWrapped(Context6 context, ScriptValue2 value, GraphicsState6 state)
    {
        throw new WrappedException2(value).WithContext(context, state.GetColor(), false);
    }

    public static void ThrowWrappedWithCause(Context6 context, ScriptValue2 value, SourceRange location)
    {
        throw new WrappedException2(value).WithContext(context, location, false);
    }

    public static void ThrowRaw(ElementRenderer2 kind, string message)
    {
        throw new WrappedException2(kind, message);
    }

    public static void ThrowKyi(CallStack stack)
    {
        // The popped value is gone from the stack by the time the exception receives it.
        string text = stack.Pop().ToString();
        throw new FontLookupException(stack, text);
    }

    public static void ThrowArgumentNull(string paramName)
    {
        throw new ArgumentNullException(paramName);
    }

    public static void RethrowNotSupported(Context6 context, NotSupportedException exception)
    {
        // The inner exception, when present, is what gets converted or rethrown.
        Exception reason = exception.InnerException ?? exception;
        // The context's predicate decides: a match becomes a WrappedException2 with the reason's
        // message, and anything else is rethrown through ExceptionDispatchInfo, which keeps its
        // original stack trace.
        if (context.fiuj().dotg().dowg().Invoke(reason))
        {
            ThrowWithContext(context, reason.Message);
        }
        ExceptionDispatchInfo.Capture(reason).Throw();
    }

    internal static void ThrowWithContext(Context6 context, string message)
    {
        // Unlike the other wrapped helpers, this one takes its config from context.fiuc() and
        // attaches no location.
        throw new WrappedException2(context.fiuc().GetConfig().gmap(), message);
    }

    public static void ThrowPlatformNotSupported(string message)
    {
        throw new PlatformNotSupportedException(message);
    }

    public static void ThrowAas(string message)
    {
        throw new aas(message);
    }

    public static void ThrowZla()
    {
        throw new zla();
    }

    public static void ThrowXxk(string first, string second, string third, string fourth)
    {
        // The four strings go to ResourceException2 in the order received.
        throw new ResourceException2(first, second, third, fourth);
    }
}
