/// <summary>
/// One-method contract that handles a clq and returns nothing.
/// </summary>
interface IHandler
{
    
    void Handle(clq p0);
}
