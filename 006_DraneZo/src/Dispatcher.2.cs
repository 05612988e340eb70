/*
 * Abstract base that declares Dispatch overloads for actions with zero to three parameters, each
 * returning an object. It also declares invoking a named member on a target object and wrapping an
 * object into a tln.
 */
using System;

internal abstract class Dispatcher
{
    public abstract object Dispatch(Action value);

    public abstract object Dispatch<T>(Action<T> value);

    public abstract object Dispatch<T1, T2>(Action<T1, T2> value);

    public abstract object Dispatch<T1, T2, T3>(Action<T1, T2, T3> value);

    public abstract object Invoke(object target, string name);

    public abstract tln Wrap(object value);
}
