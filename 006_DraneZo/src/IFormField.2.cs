/// <summary>
/// Read-only form field view: the underlying njd field, required flag, name, zml value,
/// description, default value and tooltip.
/// </summary>
internal interface IFormField
{
	njd GetField();

	bool IsRequired();

	string GetName();

	zml GetValue();

	string GetDescription();

	string GetDefaultValue();

	string GetTooltip();
}
