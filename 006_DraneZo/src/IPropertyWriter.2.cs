/// <summary>
/// Assigns a property value either by position index or by name.
/// </summary>
internal interface IPropertyWriter
{
void SetByIndex(int index, PropertyValue value);
void SetByName(string name, PropertyValue value);
} // END interface
