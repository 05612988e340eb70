/*
 * Abstract host that turns Actions of zero to three arguments into callback objects, reads a named
 * property from an object and wraps objects as WrappedObject.
 */
using System;


internal abstract class ScriptHost
{
  public abstract object CreateCallback(Action p0);

  public abstract object CreateCallback<T>(Action<T> p0);

  public abstract object CreateCallback<T1, T2>(Action<T1, T2> p0);

  public abstract object CreateCallback<T1, T2, T3>(
    Action<T1, T2, T3> p0);

  public abstract object GetProperty(
    object p0,
    string p1);

  public abstract WrappedObject Wrap(object p0);
}
