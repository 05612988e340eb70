/*
 * Abstract base that turns actions of zero to three arguments into opaque objects through
 * Register, reads a named member from any target object, and wraps a target into a qfz.
 */
using System;

internal abstract class CallbackRegistry
{
    public abstract System.Object Register(System.Action action);

    public abstract System.Object Register<T>(System.Action<T> action);

    public abstract System.Object Register<T1, T2>(System.Action<T1, T2> action);

    public abstract System.Object Register<T1, T2, T3>(System.Action<T1, T2, T3> action);

    public abstract System.Object GetMember(System.Object target, System.String name);

    public abstract qfz Wrap(System.Object target);
}
