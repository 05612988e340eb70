/// <summary>
/// Holds a StateHolder under the Key2 state kind, and gives copying and value equality that compare
/// the kind and then the holder.
/// </summary>
internal sealed class StateKey2 : StateBase
{
 private StateHolder holder;

 public StateKey2(StateHolder pHolder) : base(StateBase.StateKind.Key2) { holder = pHolder; }
 internal StateHolder GetInner()  { return holder; }
 internal void SetInner(StateHolder pHolder) { holder = pHolder; }

 public override StateBase Clone()
 {
  return new StateKey2(holder);
 }

 public override int GetHashCode()
 {
  // The holder's byte value is offset by 391, so a holder of byte value 3 hashes to 394.
  return 391 + (byte) holder;
 }

 public override bool Equals(StateBase other)
 {
  if (other == null) { return false; }
  if (ReferenceEquals(this, other)) { return true; }
  if (GetStateType() != other.GetStateType()) { return false; }
  StateKey2 that = (StateKey2) other;
  return holder == that.holder;
 }
}
