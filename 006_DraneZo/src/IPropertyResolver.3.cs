/// <summary>
/// Try-resolves an fyb property into an int passed by reference.
/// </summary>
internal interface IPropertyResolver
{
    bool TryResolve(fyb property, ref int value);
}
