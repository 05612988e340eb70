/// <summary>
/// Accepts a visitor over T, where T derives from VisitTarget.
/// </summary>
interface IVisitorAcceptor<T> where T : VisitTarget
{
    void Accept(Visitor<T> visitor);
}
