/// <summary>
/// Builds a pdr plan from a source, and evaluates, binds or transforms that plan; it also collects
/// and finds content nodes for a Command.
/// </summary>
internal interface IPlanBuilder
{
    pdr Build(uyf source, mck options);
    ijk Compile(uyf source, gdd options);
    yhz Evaluate(pdr plan, idr input);
    lfg Bind(pdr plan, aqz target, gnx options);
    lfg Bind(pdr plan, aqz target, bvc options);
    aaox Transform(pdr plan, gbg options);
    void Collect(Command command, System.Collections.Generic.List<IContentNode> nodes);
    IContentNode Find(Command command);
}
