using DraneZo.Forms;

/// <summary>
/// Holds an edited value apart from the field; SetValue never writes back to the field.
/// </summary>
internal sealed class FormFieldWrapper
{
    private string value;

    private Field field;

    public FormFieldWrapper(Field field)
    {
        this.field = field;
        // Snapshot taken at construction; later changes to the field are not seen here.
        value = this.field.Value;
    }

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string newValue)
    {
        value = newValue;
    }

    public Field GetField()
    {
        return field;
    }
}
