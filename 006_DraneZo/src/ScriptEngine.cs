/*
 * Abstract script host: exposes an ActionBinder, accepts variables, a loader and globals, looks up
 * or defines scoped functions, and evaluates either a ScriptFunction or source code within an
 * IQueryContext. Text is encoded and decoded, and scopes are read or found by name.
 */
using System.Collections.Generic;

internal abstract class ScriptEngine : IScriptHost
{
	public abstract ActionBinder GetContext();

	public abstract void SetVariable(string name, object value);

	public abstract void SetLoader(ICssNode loader);

	public abstract void SetGlobals(Dictionary<string, ScriptGlobal> globals);

	public abstract ScriptFunction Lookup(string name, IQueryContext context);

	public abstract ScriptFunction DefineScopedFunction(string name, ScriptScope scope, IQueryContext context);

	public abstract object Evaluate(ScriptFunction function, IQueryContext context);

	public abstract object Evaluate(string code, IQueryContext context);

	public abstract NamedValueBase GetScope();

	/// <summary>
	/// Invokes a function object on a target; because arguments is params, callers may list values
	/// inline, and a call with none passes an empty array.
	/// </summary>
	public abstract void Call(object function, object target, params object[] arguments);

	public abstract string EncodeText(string text);

	public abstract string DecodeText(string text);

	public abstract IConsumer<T> GetTyped<T>();

	public abstract NamedValueBase FindScope(string name);
}
