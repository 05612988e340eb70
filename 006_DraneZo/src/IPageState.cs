/// <summary>
/// Exposes a tmw header, xtl content, dirty and locked flags, and a Release call.
/// </summary>
interface IPageState
{
    
    tmw GetHeader();
    
    xtl GetContent();
    
    bool IsDirty();
    
    bool IsLocked();
    
    void Release();
}
