/// <summary>
/// Invokes a script either with an engine and arguments, or with another invoker plus font settings
/// such as size, family, weight and line height.
/// </summary>
internal interface IScriptInvoker2
{
	object Invoke(ScriptEngine engine, object[] arguments);
	object Invoke(IScriptInvoker2 invoker, float size, int style, float spacing, string family, string weight, string variant, float lineHeight, bool inherit);
}
