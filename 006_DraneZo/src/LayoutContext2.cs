using System.Collections.Generic;

/// <summary>
/// Holds state used while laying out nodes.
/// </summary>
internal sealed class LayoutContext2
{
  /// <summary>
  /// Gets or sets the kind.
  /// </summary>
  internal byte Kind { get; set; }

  /// <summary>
  /// Gets or sets the style source.
  /// </summary>
  internal StyleInfo2 Source { get; set; }

  /// <summary>
  /// Gets or sets the depth.
  /// </summary>
  internal int Depth { get; set; }

  /// <summary>
  /// Gets or sets the anchor node.
  /// </summary>
  internal Node2 Anchor { get; set; }

  /// <summary>
  /// Gets or sets the context reference.
  /// </summary>
  internal ContextRef Context { get; set; }

  /// <summary>
  /// Gets or sets the parent node.
  /// </summary>
  internal Node2 Parent { get; set; }

  /// <summary>
  /// Gets or sets the item nodes.
  /// </summary>
  internal List<Node2> Items { get; set; }

  /// <summary>
  /// Gets or sets the target reference.
  /// </summary>
  internal ContextRef Target { get; set; }

  /// <summary>
  /// Clears the anchor, context, parent and target references.
  /// </summary>
  internal void ResetReferences()
  {
    // Kind, Source, Depth and Items keep their values, so a reused context still carries them.
    Anchor = null;
    Context = null;
    Parent = null;
    Target = null;
  }
}
