/// <summary>
/// A property bag holding display flags.
/// </summary>
internal sealed class PropertyFlags : PropertyBag
{
  /// <summary>
  /// Gets or sets a value indicating whether the item is collapsed.
  /// </summary>
  public bool IsCollapsed { get; set; }

  /// <summary>
  /// Gets or sets a value indicating whether the item is selected.
  /// </summary>
  public bool IsSelected { get; set; }

  /// <summary>
  /// Gets or sets a value indicating whether the item is hidden.
  /// </summary>
  public bool IsHidden { get; set; }
}
