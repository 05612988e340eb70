/// <summary>
/// Three spread modes. Pad is the zero value, so an unset SpreadMode reads as Pad.
/// </summary>
internal enum SpreadMode
{
    Pad,
    
    Repeat,
    
    Reflect
}
