#nullable disable

/// <summary>Specifies tagging mode.</summary>
internal enum TaggingMode
{
  /// <summary>Block level tagging is used.</summary>
  Block,
  /// <summary>Line level tagging is used.</summary>
  Line,
}
