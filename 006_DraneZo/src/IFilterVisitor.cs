/// <summary>
/// Tests a dhy value against a vnh of object, and returns a filter from WithValue given a dhy and
/// an object.
/// </summary>
internal interface IFilterVisitor
{
    bool Matches(dhy p0, vnh<object> p1);
    IFilterVisitor WithValue(dhy p0, object p1);
}
