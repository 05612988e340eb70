/// <summary>
/// Factory contract creating an mlv reader and an abhk writer.
/// </summary>
internal interface IResourceFactory
{
    mlv CreateReader();
    abhk CreateWriter();
}
