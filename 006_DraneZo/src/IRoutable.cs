/// <summary>
/// Routes from a source to a target with options, and produces a copy of itself as an IRoutable.
/// </summary>
internal interface IRoutable
{
    void Route(RouteSource source, RouteTarget target, RouteOptions options);

    IRoutable CreateCopy();
}
