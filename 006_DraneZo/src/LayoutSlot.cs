/// <summary>
/// Stores a position, a direction and a weight for layout, plus a cached LayoutItem5 that stays
/// null until SetCachedSlot is called. Weight starts at zero.
/// </summary>
internal sealed class LayoutSlot {
 private LayoutItem5 cachedSlot;
 public int Left;
 public int Top;
 public Direction2 Direction;
 public int Weight;
 public LayoutSlot(int left, int top, Direction2 direction) {
  Left = left;
  Top = top;
  Direction = direction;
 }
 public LayoutItem5 GetCachedSlot() {
  return cachedSlot;
 }
 public void SetCachedSlot(LayoutItem5 value) {
  cachedSlot = value;
 }
}
