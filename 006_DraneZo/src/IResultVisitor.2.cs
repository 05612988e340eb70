/// <summary>
/// Visitor with thirteen Visit overloads, one per node type, each returning object; the overload
/// that runs is chosen from the argument's compile-time type.
/// </summary>
internal interface IResultVisitor
{
    object Visit(paw node);
    object Visit(vri node);
    object Visit(vtt node);
    object Visit(jhc node);
    object Visit(bnl node);
    object Visit(fbg node);
    object Visit(oaj node);
    object Visit(jrs node);
    object Visit(aon node);
    object Visit(aej node);
    object Visit(mhc node);
    object Visit(otf node);
    object Visit(dzx node);
}
