/// <summary>
/// Callback shape that takes an IAttributeMap4 and an int and returns nothing.
/// </summary>
internal delegate void AttributeMapHandler(IAttributeMap4 p0, int p1);
