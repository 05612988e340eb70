/// <summary>
/// Form field exposing its name, required flag, value type and raw value bytes.
/// </summary>
interface IFormField
{
    string GetName();
    bool IsRequired();
    FieldValueType GetValueType();
    byte[] GetValueBytes();
}
