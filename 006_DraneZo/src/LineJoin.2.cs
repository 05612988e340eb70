/// <summary>
/// Usage for the Join style between two path segments during the stroking operation
/// </summary>
internal enum LineJoin
{
    /// <summary>
    /// Segments are joined with extended outer edges 
    /// that meet at an angle, with the angle formed between the outer 
    /// edges reflecting the angle between the sement path.
    /// </summary>
    Miter = 0,

    /// <summary>
    /// Segments are joined with a straight line that connects the 
    /// outside corners of the adjacent path segments.
    /// </summary>
    Bevel = 1,

    /// <summary>
    /// Segments are joined with extended outer edges that meet at an 
    /// angle, with as pre-defined angle that forms a circular sector 
    /// connecting the end of the two joining segments.
    /// </summary>
    Round = 2
}
