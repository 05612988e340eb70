/// <summary>
/// Supplies a fixed list of six components, each created fresh per call, in the order they are
/// added to the OwnedElementList.
/// </summary>
internal sealed class DefaultComponentSet : ComponentFactoryBase
{
    public override OwnedElementList GetComponents()
    {
        return new OwnedElementList()
        {
            new DirectionFilter(),
            new SkipComponent(),
            new DirectoryVisitor(),
            new DelayComponent(),
            new AffinityComponent(),
            new DocumentActionHandler()
        };
    }
}
