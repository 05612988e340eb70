/// <summary>
/// Writes the named property of an object target.
/// </summary>
internal interface IPropertyWriter {
    void WriteProperty(object target, string name);
}
