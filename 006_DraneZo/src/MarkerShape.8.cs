/// <summary>This enum represents the possible point symbols in a plot.</summary>
internal enum MarkerShape
  {
    /// <summary>
    /// Represents a dot.
    /// </summary>
    DOT = 1,
    /// <summary>
    /// Represents a plus sign.
    /// </summary>
    PLUS = 2,
    /// <summary>
    /// Represents an <i>*</i>.
    /// </summary>
    ASTERISK = 3,
    /// <summary>
    /// Represents a circle.
    /// </summary>
    CIRCLE = 4,
    /// <summary>
    /// Represents a cross.
    /// </summary>
    CROSS = 5,
  }
