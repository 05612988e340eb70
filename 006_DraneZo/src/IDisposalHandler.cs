/// <summary>
/// Declares a single Dispose method without deriving from System.IDisposable, so this interface
/// alone does not make a type usable in a using statement.
/// </summary>
internal interface IDisposalHandler
{
    void Dispose();
}
