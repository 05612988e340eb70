/// <summary>
/// Runtime type info exposing a value, its field type, its runtime type and a ScalarStyle handler.
/// </summary>
internal interface IRuntimeTypeInfo
{
    object GetValue();

    System.Type GetFieldType();

    System.Type GetRuntimeType();

    ScalarStyle GetHandler();
}
