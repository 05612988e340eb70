/// <summary>
/// Script host surface. It sets variables, looks up functions, calls them, evaluates functions or
/// source text within a query context, reaches the current scope or a named one, encodes and
/// decodes text, and hands out typed consumers.
/// </summary>
internal interface IScriptHost
{
	ActionBinder GetContext();

	void SetVariable(string name, object value);

	ScriptFunction Lookup(string name, IQueryContext context);

	void Call(object function, object thisObject, object[] args);

	object Evaluate(ScriptFunction function, IQueryContext context);

	object Evaluate(string script, IQueryContext context);

	NamedValueBase GetScope();

	NamedValueBase FindScope(string name);

	string EncodeText(string text);

	string DecodeText(string text);

	IConsumer<T> GetTyped<T>();
}
