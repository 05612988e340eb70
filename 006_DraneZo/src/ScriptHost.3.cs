/*
 * Abstract script host over coq that compiles source text into fvl functions, invokes compiled
 * functions or raw code in a bfz context, sets variables and options, loads wol sources, and
 * creates or looks up hny sessions. It exposes an ActionInvoker for binding delegates, and string
 * escaping in both directions.
 */
using System.Collections.Generic;

internal abstract class ScriptHost : coq
{
	[System.Runtime.CompilerServices.SpecialName]
	public abstract ActionInvoker Invoker();

	public abstract void SetVariable(string name, object value);

	public abstract void Load(wol source);

	public abstract void SetOptions(Dictionary<string, yfb> options);

	public abstract fvl Compile(string code, bfz context);

	public abstract fvl Compile(string code, ewa scope, bfz context);

	public abstract object Invoke(fvl function, bfz context);

	public abstract object Invoke(string code, bfz context);

	public abstract hny CreateSession();

	public abstract void Execute(object target, object thisValue, params object[] arguments);

	public abstract string Unescape(string text);

	public abstract string Escape(string text);

	public abstract nv<T> Wrap<T>();

	public abstract hny Lookup(string name);
}
