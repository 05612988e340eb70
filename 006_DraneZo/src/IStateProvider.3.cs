/// <summary>
/// Reports active and ready flags, an owner dictionary and a nullable index.
/// </summary>
internal interface IStateProvider
{
    bool IsActive();

    bool IsReady();

    IObjectDictionary GetOwner();

    int? GetIndex();
}
