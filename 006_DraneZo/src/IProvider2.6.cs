/// <summary>
/// Supplies a text serializer through its one Provide method.
/// </summary>
internal interface IProvider2
{
    ITextSerializer Provide();
}
