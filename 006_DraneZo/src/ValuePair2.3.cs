/// <summary>
/// Immutable pair of two values of the same struct type.
/// </summary>
internal sealed class ValuePair2<T0>
   where T0 : struct
{
   public readonly T0 First;

   public readonly T0 Second;

   public ValuePair2(T0 A_0, T0 A_1)
   {
      this.First = A_0;
      this.Second = A_1;
   }
}
