/*
 * Holds six integer counters addressed by slots 1 to 6, adjusted one slot at a time, from a set of
 * matrix operands, or element-wise from another vector. Clone copies the array independently,
 * while Dispose drops it so any later access throws.
 */
using System;

internal partial class SixSlotVector : IDisposable
{
  private int[] _values;

  private SixSlotVector(int[] values) => this._values = values;

  /// <summary>
  /// Slots are 1-based: slot n reads array index n - 1, so slot 0 or 7 is out of range.
  /// </summary>
  internal virtual int GetValue(byte slot) => this._values[(int) slot - 1];

  internal virtual void SetValue(byte slot, int value) => this._values[(int) slot - 1] = value;

  internal void Increase(byte slot, int amount) => this._values[(int) slot - 1] += amount;

  internal void Decrease(byte slot, int amount) => this._values[(int) slot - 1] -= amount;

  internal void SetFrom(MatrixOperands operands)
  {
    this.Increase((byte) 1, operands.asta);
    // The second operand picks its slot by offset: a dzdh of 1 adds dzdg to slot 3.
    this.Increase((byte) (2 + (int) operands.astb.dzdh), operands.astb.dzdg);
    this.Increase((byte) 6, operands.astc.dzdg);
  }

  internal void Add(SixSlotVector other)
  {
    for (byte slot = 1; (int) slot <= 6; ++slot)
      this._values[(int) slot - 1] += other.GetValue(slot);
  }

  internal void Subtract(SixSlotVector other)
  {
    for (byte slot = 1; (int) slot <= 6; ++slot)
      this._values[(int) slot - 1] -= other.GetValue(slot);
  }

  internal void SubtractOperands(MatrixOperands operands)
  {
    this._values[0] -= operands.asta;
    this._values[1 + (int) operands.astb.dzdh] -= operands.astb.dzdg;
    this._values[5] -= operands.astc.dzdg;
  }

  internal SixSlotVector Clone() => new SixSlotVector((int[]) this._values.Clone());

  public void Dispose() => this._values = (int[]) null;

  internal static SixSlotVector Difference(SixSlotVector left, SixSlotVector right)
  {
    SixSlotVector vector = new SixSlotVector(left._values.Length);
    for (byte slot = 1; (int) slot <= left._values.Length; ++slot)
      vector.SetValue(slot, left.GetValue(slot) - right.GetValue(slot));
    return vector;
  }
}
