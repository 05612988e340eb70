/*
 * Abstract script host base that exposes globals through a CallbackBridge, sets individual
 * globals, and registers handlers and members. Members can be resolved by name, optionally with an
 * owner, and invoked either by name or as an already resolved member. Scopes come back as
 * IValueNode, either the current scope or one looked up by name.
 */
using System.Collections.Generic;

internal abstract class ScriptObjectBase : IScriptHost
{
	public abstract CallbackBridge GetGlobals();

	public abstract void SetGlobal(string name, object value);

	public abstract void AddHandler(lu handler);

	public abstract void RegisterMembers(Dictionary<string, xch> members);

	public abstract geo GetMember(string name, mky context);

	public abstract geo GetMember(string name, cud owner, mky context);

	public abstract object InvokeMember(geo member, mky context);

	public abstract object InvokeMember(string name, mky context);

	public abstract IValueNode GetScope();

	/// <summary>
	/// Arguments form a params array, so callers can list them inline after the target and method.
	/// </summary>
	public abstract void InvokeMethod(object target, object method, params object[] arguments);

	public abstract string GetTypeName(string name);

	public abstract string GetFullName(string name);

	public abstract IEventSink<T> CreateInstance<T>();

	public abstract IValueNode GetScopeByName(string name);
}
