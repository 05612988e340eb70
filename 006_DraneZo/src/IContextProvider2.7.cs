/// <summary>
/// Single-method contract for supplying a context object on request.
/// </summary>
internal interface IContextProvider2
{
    uzb GetContext();
}
