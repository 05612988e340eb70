/// <summary>
/// Visit takes object, so implementations must test runtime types themselves.
/// </summary>
internal interface IObjectVisitor
{
    //
    // Instance methods
    //
    void Visit(object p0);
}
