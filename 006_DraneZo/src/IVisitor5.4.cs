/// <summary>
/// Visitor contract with one Visit overload for each of five resource types.
/// </summary>
internal interface IVisitor5
{
    void Visit(abkd _imageResource);
    void Visit(qji _imageResource);
    void Visit(teb _imageResource);
    void Visit(lzd _imageResource);
    void Visit(zqx _imageResource);
}
