/// <summary>
/// Dictionary item that is also a scene node, adding an owner, modified and loaded flags, object
/// number, generation, location, a settable inner value and a free test.
/// </summary>
internal interface IDictionaryNode : IDictionaryItem, ISceneNode
{
    IDictionaryItem GetOwner();
    bool IsModified();
    void SetModified(bool value);
    ObjectLocation GetLocation();
    int GetObjectNumber();
    int GetGeneration();
    IDictionaryItem GetValue();
    void SetValue(IDictionaryItem value);
    bool IsLoaded();
    void SetLoaded(bool value);
    bool IsFree();
}
