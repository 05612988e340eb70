/// <summary>
/// Script value with a null check, object conversion and typed value access.
/// </summary>
internal interface IScriptValue : fnt, IExpressionEvaluator
{
	object GetValue<T>();

	bool IsNull();

	object ToObject();
}
