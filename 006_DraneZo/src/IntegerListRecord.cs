using System.Collections.Generic;
using Resources = System.Collections.Generic.List<int>;

/// <summary>
/// Record holding a list of integer values.
/// </summary>
sealed class IntegerListRecord : MarkedItem
{
  /// <summary>
  /// Resources.
  /// </summary>
  private Resources resources;

  /// <summary>
  /// Initializes a new instance of the IntegerListRecord class.
  /// </summary>
  /// <param name="resources">Resources</param>
  internal IntegerListRecord(LayerKind layerKind, Resources resources) : base((byte)layerKind, NodeKind10.IntegerList)
  {
    this.resources = resources;
  }

  /// <summary>
  /// GetIntValues.
  /// </summary>
  /// <returns>Resources</returns>
  internal Resources GetIntValues()
  {
    return resources;
  }

  /// <summary>
  /// Write compiled.
  /// </summary>
  /// <param name="w">Output writer.</param>
  internal override void WriteCompiled(OutputWriter w)
  {
    // The value written after the name depends on the kind; kind 2 writes none, and any other kind
    // falls through with no value either.
    w.WriteName(StringDecoder2.GetString(1579581635));
    switch (GetKind2())
    {
      case 1:
        w.WriteValue(StringDecoder2.GetString(1579581650));
        break;
      case 0:
        w.WriteValue(StringDecoder2.GetString(1579581670));
        break;
      case 2:
        break;
    }
    w.WriteList(resources);
  }

  /// <summary>
  /// Dispose from memory.
  /// </summary>
  public override void Dispose()
  {
    // The list is cleared, not just released; Clone passes a copy of the list, so a clone keeps
    // its values when either one is disposed.
    resources.Clear();
    resources = null;
  }

  /// <summary>
  /// Clone the record.
  /// </summary>
  /// <returns>Clone instance.</returns>
  internal override ResourceBase2 Clone()
  {
    // The clone gets its own copy of the list.
    return new IntegerListRecord((LayerKind)GetKind2(), new Resources(resources));
  }
}
