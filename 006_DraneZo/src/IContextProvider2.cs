/// <summary>
/// Single-getter contract that returns a vdm context.
/// </summary>
internal interface IContextProvider2
{
    vdm GetContext();
}
