/// <summary>
/// Visitor with Visit overloads for pr, dan and the nested pyd.pyf type.
/// </summary>
interface IPageVisitor
{
    
    void Visit(pr p0);
    
    void Visit(dan p0);
    
    void Visit(pyd.pyf p0);
}
