/// <summary>
/// Returns a value together with its declared type, its runtime type and a converter typed
/// ScalarStyle.
/// </summary>
internal interface IValueDescriptor
{
    object GetValue();
    System.Type GetDeclaredType();
    System.Type GetRuntimeType();
    ScalarStyle GetConverter();
}
