/// <summary>
/// Creates entities from layout options and can return a Copy of itself; CreateEntity carries
/// NoCopy(true).
/// </summary>
internal interface IEntityFactory
{
    //
    // Instance methods
    //
    [NoCopy(true)]
    Entity CreateEntity(LayoutOptions p0);

    IEntityFactory Copy();
}
