/*
 * Abstract IScriptHost base in which every member is abstract. Subclasses supply the scope,
 * variables, initialization from a CssNodeBase, loading of settings, node creation with or without
 * context, and evaluation of nodes or text. They also supply invocation, string normalization and
 * escaping, handler lookup by type, and name resolution to a ValueNode.
 */
using System.Collections.Generic;

internal abstract class ScriptBase : IScriptHost
{
	[System.Runtime.CompilerServices.SpecialName]
	public abstract CallbackDispatcher Scope();

	public abstract void SetVariable(string p0, object p1);

	public abstract void Initialize(CssNodeBase p0);

	public abstract void LoadSettings(Dictionary<string, wyf> p0);

	public abstract ebj CreateNode(string p0, www p1);

	public abstract ebj CreateNodeWithContext(string p0, ajw p1, www p2);

	public abstract object Evaluate(ebj p0, www p1);

	public abstract object EvaluateText(string p0, www p1);

	public abstract ValueNode GetRoot();

	public abstract void Invoke(object p0, object p1, params object[] p2);

	public abstract string Normalize(string p0);

	public abstract string Escape(string p0);

	public abstract IHandler<T> GetHandler<T>();

	public abstract ValueNode Resolve(string p0);
}
