/// <summary>
/// A ServiceBase subtype that adds no members or behaviour of its own.
/// </summary>
internal sealed class EmptyRecord2 : ServiceBase
{
    public EmptyRecord2()
    {
    }
}
