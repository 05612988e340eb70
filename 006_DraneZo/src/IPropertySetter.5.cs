/// <summary>
/// Sets a named scalar property, with a flag for overwriting an existing value.
/// </summary>
internal interface IPropertySetter
{
    void SetProperty(string name, IScalar value, bool overwrite);
}
