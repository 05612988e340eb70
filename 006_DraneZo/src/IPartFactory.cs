/// <summary>
/// Creates a Part or a PartResource from the same PartUri.
/// </summary>
internal interface IPartFactory
{
    Part CreatePart(PartUri uri);
    PartResource CreateResource(PartUri uri);
}
