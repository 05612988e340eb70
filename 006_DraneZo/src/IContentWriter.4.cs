/// <summary>
/// Four Write overloads all take a wtp, optionally with an lck, lwq or IResourceMap. Create builds
/// an IResourceMap from an aqr and an lck, and GetCount returns an int.
/// </summary>
interface IContentWriter
{
    
    void Write(wtp p0);
    
    void Write(wtp p0, lck p1);
    
    void Write(wtp p0, lwq p1);
    
    void Write(wtp p0, IResourceMap p1);
    
    IResourceMap Create(aqr p0, lck p1);
    
    int GetCount();
}
