/*
 * Abstract script host: implementers supply the engine, globals, handler, modules, evaluation and
 * execution, invocation, string encoding and decoding, and resolvers.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class ScriptHost : IScriptHost
{
	[SpecialName]
	public abstract ActionInvoker GetEngine();

	public abstract void SetGlobal(string name, object value);

	public abstract void SetHandler(NotifyingObject handler);

	public abstract void SetModules(Dictionary<string, jai> modules);

	/// <summary>
	/// GetHandle and Evaluate produce a dxm handle that the first Execute overload consumes; the
	/// second Execute overload takes source text directly.
	/// </summary>
	public abstract dxm GetHandle(string source, Descriptor descriptor);

	public abstract dxm Evaluate(string source, StateFlag flag, Descriptor descriptor);

	public abstract object Execute(dxm handle, Descriptor descriptor);

	public abstract object Execute(string source, Descriptor descriptor);

	public abstract BaseTable GetDefaults();

	public abstract void Invoke(object target, object thisValue, params object[] arguments);

	public abstract string Encode(string text);

	public abstract string Decode(string text);

	public abstract IHandler2<T> Resolve<T>();

	public abstract BaseTable GetNamed(string name);
}
