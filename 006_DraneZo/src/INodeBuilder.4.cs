/// <summary>
/// Build makes a wur from a PathSink, and two Apply overloads take a wur with a uint, one of them
/// adding a string.
/// </summary>
internal interface INodeBuilder
{
    wur Build(PathSink p0);

    void Apply(wur p0, uint p1);

    void Apply(wur p0, uint p1, string p2);
}
