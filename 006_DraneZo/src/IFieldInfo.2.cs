/// <summary>
/// Read-only view of a field's flags, name, type, value, default and owner.
/// </summary>
internal interface IFieldInfo
{
    byte GetFlags();

    string GetName();

    string GetFieldType();

    object GetValue();

    object GetDefaultValue();

    feb GetOwner();
}
