/*
 * Writes a length-delimited nested record. Its own values and its child sets come out in ascending
 * Kind order. ComputeSize must run before WriteTo, because the header writes the cached size. Each
 * child's size must already be computed, because ComputeSize only reads child.size and never
 * recomputes it.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class ChildRecordSet : ChildNode
{
  internal bool omitHeader;
  internal int size;

  internal ChildRecordSet(PropertyBag2 bag)
  {
    this.Reset(bag);
    this.omitHeader = false;
  }

  internal ChildRecordSet(PropertyBag2 bag, bool omitHeader)
  {
    this.Reset(bag);
    this.omitHeader = omitHeader;
  }

  /// <summary>
  /// Starts the set again from a copy of the bag, with empty value and child lists, size 0, and a
  /// LengthDelimited token of kind 0.
  /// </summary>
  internal void Reset(PropertyBag2 bag)
  {
    this.avvv = new PropertyBag2(bag.Name, bag.bica, bag.biby);
    this.avvx = new List<CellValueBase>();
    this.avvy = new List<ChildNode>();
    this.size = 0;
    this.avvw = new ParseToken(0, FormatCode.LengthDelimited);
  }

  internal override int ComputeSize()
  {
    this.size = 0;
    foreach (CellValueBase value in this.avvx)
      this.size += value.oup();
    foreach (ChildRecordSet child in this.avvy)
    {
      this.size += child.size;
      // Each child also costs its header: bgtw of its kind plus bgtt of its size.
      this.size += NumberCodec.bgtw((uint) child.avvw.Kind) + NumberCodec.bgtt((uint) child.size);
    }
    return this.size;
  }

  internal override void WriteTo(NumberCodec writer)
  {
    if (!this.omitHeader)
    {
      // A bag named "-1" writes no tag, but the length prefix below is still written.
      if (this.avvv.Name != "-1")
      {
        FormatCode wireType = WireFormat.GetWireTypeForFieldType(cpl.Message);
        writer.bgts(this.avvw.Kind, wireType);
      }
      writer.bgtx((uint) this.size);
    }
    // With no values, firstKind stays -1, so no child satisfies kind < firstKind and every child
    // goes through the else branch.
    int firstKind = -1;
    if (this.avvx.Count != 0)
      firstKind = this.avvx[0].amsm.Kind;
    if (this.avvy.Count != 0)
    {
      int lastWritten = -1;
      foreach (ChildNode child in this.avvy)
      {
        int kind = child.avvw.Kind;
        // Example: values of kinds 1, 3, 5 and children of kinds 2, 4. This writes 1, child 2, 3,
        // child 4, and then the tail loop writes 5.
        if (kind < firstKind)
        {
          child.WriteTo(writer);
        }
        else
        {
          if (this.avvx.Count != 0)
          {
            foreach (CellValueBase value in this.avvx)
            {
              if (value.amsm.Kind < kind && value.amsm.Kind > lastWritten)
                value.oup(writer);
            }
            lastWritten = kind;
          }
          child.WriteTo(writer);
        }
      }
      if (this.avvx.Count == 0)
        return;
      // Values with a kind above the last child's kind have not been written yet, so they go last.
      foreach (CellValueBase value in this.avvx)
      {
        if (value.amsm.Kind > lastWritten)
          value.oup(writer);
      }
    }
    else
    {
      foreach (CellValueBase value in this.avvx)
        value.oup(writer);
    }
  }
}
