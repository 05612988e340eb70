/// <summary>
/// A visitor contract with one Visit method that takes a uys.
/// </summary>
internal interface IVisitor5
{
    void Visit(uys p0);
}
