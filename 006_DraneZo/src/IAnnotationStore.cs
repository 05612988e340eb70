/// <summary>
/// Contract that takes single grv annotations, replaces or extends a list of tkg items, reports a
/// count and removes an item by index.
/// </summary>
interface IAnnotationStore
{
    
    void AddAnnotation(grv p0);
    
    void SetItems(System.Collections.Generic.List<tkg> p0);
    
    void AppendItems(System.Collections.Generic.List<tkg> p0);
    
    int GetCount();
    
    void RemoveAt(int p0);
}
