/*
 * Abstract visitor whose Visit method is public while its Invoke overloads are protected. Each
 * Invoke takes a script context, a name and an action with zero to three generic arguments.
 */
using System;
using DraneZo;

internal abstract class ResourceVisitorBase
{
  public abstract void Visit(ScriptContext context);

  protected abstract void Invoke(ScriptContext context, string name, Action action);

  protected abstract void Invoke<T1>(ScriptContext context, string name, Action<T1> action);

  protected abstract void Invoke<T1, T2>(ScriptContext context, string name, Action<T1, T2> action);

  protected abstract void Invoke<T1, T2, T3>(ScriptContext context, string name, Action<T1, T2, T3> action);
}
