/// <summary>
/// Maps an ElementRef to another one and can clone itself.
/// </summary>
internal interface IRefResolver
{
    ElementRef Lookup(ElementRef reference);

    IRefResolver Clone();
}
