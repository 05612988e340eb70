/*
 * Script host surface: globals, variables, function lookup, invocation, and execution of a
 * function or of source text. It also provides root and named scopes, escaping and unescaping, and
 * a cache typed by its generic argument.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IScriptContext
{
  Dispatcher GetGlobals();

  void SetVariable(string name, object value);

  ScriptFunction GetFunction(string name, QueryRequest request);

  void Invoke(object target, object thisValue, object[] arguments);

  object Execute(ScriptFunction function, QueryRequest request);

  object Execute(string source, QueryRequest request);

  AttributeSet2 GetRootScope();

  AttributeSet2 GetScope(string name);

  string Escape(string value);

  string Unescape(string value);

  IHandler<T> GetCache<T>();
}
