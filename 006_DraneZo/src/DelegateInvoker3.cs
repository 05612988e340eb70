/*
 * Abstract factory that turns Action delegates of zero to three type arguments into untyped
 * handler objects, invokes a named member on an object, and builds a Command2 from an object.
 */
using System;

#nullable disable
internal abstract class DelegateInvoker3
{
  public abstract object CreateHandler(Action p0);

  public abstract object CreateHandler<T>(Action<T> p0);

  public abstract object CreateHandler<T1, T2>(Action<T1, T2> p0);

  public abstract object CreateHandler<T1, T2, T3>(Action<T1, T2, T3> p0);

  public abstract object InvokeByName(object p0, string p1);

  public abstract Command2 CreateCommand(object p0);
}
