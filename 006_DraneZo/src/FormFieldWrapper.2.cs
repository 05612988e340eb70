/// <summary>
/// Copies the field's Value once at construction; SetValue changes only that copy, while GetField
/// still returns the original field.
/// </summary>
internal sealed class FormFieldWrapper
{
    private string _value;
    private DraneZo.Forms.Field _field;

    public FormFieldWrapper(DraneZo.Forms.Field field)
    {
        _field = field;
        _value = _field.Value;
    }

    public string GetValue()
    {
        return _value;
    }

    public void SetValue(string value)
    {
        _value = value;
    }

    public DraneZo.Forms.Field GetField()
    {
        return _field;
    }
}
