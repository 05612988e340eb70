/// <summary>
/// Exposes a form field's name, its value and the formatter for that value.
/// </summary>
internal interface IFormFieldInfo
{
    string GetName();

    dlh GetValue();

    IStringFormatter3 GetFormatter();
}
