/// <summary>
/// This is not a flags enum. ExtGState is 3, which equals Font | Pattern, so members must not be
/// combined.
/// </summary>
internal enum ResourceType
{
    None = 0b0000_0000, // None
    Font = 0b0000_0001, // Font
    Pattern = 0b0000_0010, // Pattern
    ExtGState = 0b0000_0011, // ExtGState
    XObject = 0b0000_0100, // XObject	
}
