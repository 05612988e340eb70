/// <summary>
/// Script context contract that exposes a callback scope and global or named scopes, sets
/// variables, and builds bindings from expressions. It evaluates bindings or expression strings
/// with arguments, invokes functions on targets, translates and normalizes text, and resolves typed
/// consumers.
/// </summary>
internal interface IScriptContext
{
	ICallbackHost GetScope();

	void SetVariable(string name, object value);

	BindingValue CreateBinding(string expression, ArgumentList arguments);

	void Invoke(object target, object function, object[] arguments);

	object Evaluate(BindingValue binding, ArgumentList arguments);

	object Evaluate(string expression, ArgumentList arguments);

	ScriptScope GetGlobalScope();

	ScriptScope GetScopeByName(string name);

	string Translate(string text);

	string Normalize(string text);

	IConsumer<T> Resolve<T>();
}
