/// <summary>
/// Reports a count and a System.Type through its own GetType method.
/// </summary>
internal interface ITypeInfo
{
    int GetCount();

    System.Type GetType();
}
