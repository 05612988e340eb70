/*
 * Abstract contract for binding against a ScriptContextBase node. Bind is public, while the
 * protected BindHandler overloads pair a string with an Action of zero to three arguments.
 */
using System;

internal abstract class BindableTarget
{
	public abstract void Bind(ScriptContextBase node);

	protected abstract void BindHandler(ScriptContextBase node, string text, Action action);

	protected abstract void BindHandler<T1>(ScriptContextBase node, string text, Action<T1> action);

	protected abstract void BindHandler<T1, T2>(ScriptContextBase node, string text, Action<T1, T2> action);

	protected abstract void BindHandler<T1, T2, T3>(ScriptContextBase node, string text, Action<T1, T2, T3> action);
}
