/// <summary>
/// Reports an element's integer index and its runtime System.Type.
/// </summary>
internal interface IElementMeta
{
    int GetIndex();
    System.Type GetElementType();
}
