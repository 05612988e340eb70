/// <summary>
/// Form field holding a ScriptValue with a default and a converter, plus layout, style and bulk
/// value application through a ScriptBuilder.
/// </summary>
internal interface IFormFieldModel
{
	bool HasValue();

	ScriptValue GetValue();

	void SetValue(ScriptValue value);

	ScriptArgument GetLayout();

	ComponentContext GetStyle();

	ScriptValue GetDefaultValue();

	ScriptValue ConvertValue(ScriptValue value);

	void ApplyValues(ScriptBuilder builder, ScriptArgument argument, ScriptValue[] values);
}
