/// <summary>
/// Creates cnl layers from four bool flags, applies flh values and resets. It also answers status
/// queries: dirty, clipped, visible, balanced, complete, and whether a dictionary of bmv states
/// holds.
/// </summary>
interface IRenderContext
{
    
    cnl CreateLayer(bool p0, bool p1, bool p2, bool p3);
    
    void Reset();
    
    bool IsDirty();
    
    bool IsClipped();
    
    bool IsVisible();
    
    void Apply(flh p0);
    
    bool HasStates(System.Collections.Generic.Dictionary<string, bmv> p0);
    
    bool IsBalanced();
    
    bool IsComplete();
}
