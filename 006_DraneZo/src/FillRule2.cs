/// <summary>
/// Contains constants that specify the fill mode of a path.
/// </summary>
internal enum FillRule2
  {
    /// <summary>Uses the alternate (even/odd) fill mode.</summary>
    Alternate = 1,
    /// <summary>Uses the winding (nonzero) fill mode.</summary>
    Winding = 2,
  }
