/// <summary>
/// Describes a property by kind byte, namespace, name, value, default and vfo schema.
/// </summary>
internal interface IPropertyValue
{
    byte GetKind();
    
    string GetNamespace();
    
    string GetName();
    
    object GetValue();
    
    object GetDefault();
    
    vfo GetSchema();
}
