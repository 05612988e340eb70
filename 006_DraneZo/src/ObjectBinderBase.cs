/*
 * Abstract script-host base that leaves every member to subclasses: global scope, property
 * setting, target and table binding, compiling source to ecj with or without uwj options, running
 * compiled or raw source in a BrowserWindow, method invocation, name encoding and decoding, and
 * sequence lookup.
 */
using System.Collections.Generic;

internal abstract class ObjectBinderBase : IScriptHost
{
	public abstract sff GetGlobalScope();

	public abstract void SetProperty(string name, object value);

	public abstract void BindTarget(ServiceBase target);

	public abstract void SetTable(Dictionary<string, abmd> table);

	public abstract ecj Compile(string source, BrowserWindow window);

	public abstract ecj Compile(string source, uwj options, BrowserWindow window);

	public abstract object Execute(ecj script, BrowserWindow window);

	/// <summary>
	/// Overload that takes raw source, so a caller can run script without calling Compile
	/// separately.
	/// </summary>
	public abstract object Execute(string source, BrowserWindow window);

	public abstract evi GetSequence();

	public abstract void InvokeMethod(object target, object method, params object[] arguments);

	public abstract string EncodeName(string name);

	public abstract string DecodeName(string name);

	public abstract IHandler<T> CreateCollection<T>();

	public abstract evi GetSequenceByKey(string key);
}
