/// <summary>
/// Abstract resolver that maps a string with a NameContext to a name, or two SessionConfig values
/// and a bool to a qualified name.
/// </summary>
internal abstract class NameResolver
{
    //
    // Instance methods
    //
    public abstract string ResolveName(string p0, NameContext p1);

    public abstract string ResolveQualifiedName(SessionConfig p0, SessionConfig p1, bool p2);
}
