/// <summary>
/// Extends std with a count and an Advance step; Reset is declared new, so it hides any
/// same-signature Reset inherited from std.
/// </summary>
interface IPageCounter : std
{
    
    int GetCount();
    
    void Advance();
    
    new void Reset();
}
