/// <summary>
/// Describes a property through its flags, name, key, current and default values, and owner.
/// </summary>
internal interface IPropertyDescriptor
{
    byte GetFlags();

    string GetName();

    string GetKey();

    object GetValue();

    object GetDefaultValue();

    IPropertyOwner GetOwner();
}
