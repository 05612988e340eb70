/*
 * Holds a live list of ItemBatch entries and a float scale. The scale stays zero until SetScale is
 * called.
 */
using System.Collections.Generic;

internal sealed class EntryCollection6
{
  private float scale;

  private List<ItemBatch> entries = new List<ItemBatch>();

  public EntryCollection6()
  {
  }

  /// <summary>
  /// Returns the list itself, not a copy, so callers add and remove entries directly.
  /// </summary>
  public List<ItemBatch> GetEntries()
  {
    return this.entries;
  }

  public float GetScale()
  {
    return this.scale;
  }

  public void SetScale(float value)
  {
    this.scale = value;
  }
}
