#nullable disable

/// <summary>
/// Position and TotalSize are ints, so sizes above int.MaxValue cannot be expressed.
/// </summary>
internal abstract class StreamReaderBase : IEventArgs
{
  /// <summary>Input.</summary>
  public abstract IConfigStore Input { get; }

  /// <summary>Start position for parsing.</summary>
  public abstract int Position { get; }

  /// <summary>Total size of text.</summary>
  public abstract int TotalSize { get; }
}
