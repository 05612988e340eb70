/// <summary>
/// Reports a character together with two float measures, a width and an advance.
/// </summary>
interface IGlyphMetrics
{
    
    float GetWidth();
    
    char GetCharacter();
    
    float GetAdvance();
}
