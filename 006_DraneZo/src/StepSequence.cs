/*
 * Groups scan cursors with a text direction. Apply hands one pending item cursor to every cursor,
 * and GetFirst reads the first cursor's pending value, or null when there are no cursors.
 */
using System;
using System.Collections.Generic;

sealed class StepSequence
{
  public TextDirection Direction;
  public List<ScanCursor> Cursors;

  public StepSequence() => this.Cursors = new List<ScanCursor>();

  public void Apply(ItemCursor a)
  {
    foreach (ScanCursor cursor in this.Cursors)
      cursor.SetPending(a);
  }

  public ItemCursor GetFirst() => this.Cursors.Count <= 0 ? (ItemCursor) null : this.Cursors[0].GetPending();
}
