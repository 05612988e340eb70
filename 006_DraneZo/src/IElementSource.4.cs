internal interface IElementSource
{
/// <summary>
/// Query parameters select the elements, and the result comes back as an array.
/// </summary>
ElementItem[] GetElements(ElementQuery parameters);
} // END interface
