/// <summary>
/// Creates a new StopFactory for the given session on each request.
/// </summary>
internal sealed class ViewFactory : ValueReader2<LengthValue>
{
    public override ValueHolder25<LengthValue> CreateBuilder(DocumentSession2 session)
    {
        return new StopFactory(session);
    }
}
