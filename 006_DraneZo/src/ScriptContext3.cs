/*
 * Abstract script engine base for setting variables, registering functions and types, building and
 * evaluating expressions within a document session, and resolving names and objects.
 */
using System.Collections.Generic;

internal abstract class ScriptContext3 : IScriptEngine
{
	public abstract DelegateInvoker3 GetContext();
	public abstract void SetVariable(string name, object value);
	public abstract void RegisterFunction(ObservableModel function);
	public abstract void RegisterTypes(Dictionary<string, NodeDefinition> types);
	public abstract Command2 CreateBinding(string expression, DocumentSession2 session);
	/// <summary>
	/// Returns a Command2 like CreateBinding, but takes an extra SuppressionState argument.
	/// </summary>
	public abstract Command2 EvaluateWith(string expression, SuppressionState state, DocumentSession2 session);
	/// <summary>
	/// One Evaluate overload takes a Command2 such as CreateBinding returns, and the other takes a
	/// raw expression string; both run within a session.
	/// </summary>
	public abstract object Evaluate(Command2 command, DocumentSession2 session);
	public abstract object Evaluate(string expression, DocumentSession2 session);
	public abstract NodeBase GetRootObject();
	public abstract void InvokeMethod(object target, object method, params object[] arguments);
	public abstract string ResolveName(string name);
	public abstract string Normalize(string name);
	public abstract IHandler3<T> GetHandler<T>();
	public abstract NodeBase GetObject(string name);
}
