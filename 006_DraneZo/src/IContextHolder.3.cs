/// <summary>
/// Holds an IFillable context: GetContext reads it, and SetContext takes a new context and also
/// returns an IFillable.
/// </summary>
[jcd((oad)2)]
internal interface IContextHolder
{
    IFillable GetContext();
    IFillable SetContext(IFillable context);
}
