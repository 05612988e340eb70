/// <summary>
/// Combines a first PatternMatch with an array of others into one result.
/// </summary>
internal interface IVectorMath2
    {
        PatternMatch Sum(PatternMatch first, PatternMatch[] others);
    }
