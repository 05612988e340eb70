/// <summary>
/// Visitor entry point that hands the object to an fhj visitor.
/// </summary>
internal interface IVisitable
{
    void Accept(fhj visitor);
}
