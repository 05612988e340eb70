/*
 * Lends out lists of LookupKey2 through a shared static holder: RentList takes one from it and
 * ReturnList hands one back. ListPoolPolicy makes new lists with a starting capacity of four.
 */
using System.Collections.Generic;
internal static class ListPool
{
  private static readonly ValueHolder6<List<LookupKey2>> pool;
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
  public static List<LookupKey2> RentList()
  {
    return pool.GetValue();
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
  public static void ReturnList(List<LookupKey2> list)
  {
    pool.SetValue(list);
  }
  internal sealed class ListPoolPolicy : ResourceBase<List<LookupKey2>>
  {
    private readonly int initialCapacity = 4;
    public override List<LookupKey2> Find()
    {
      return new List<LookupKey2>(this.initialCapacity);
    }
    /// <summary>
    /// Every list is accepted, and it is cleared first, so a returned list is empty when it is
    /// rented again.
    /// </summary>
    public override bool Matches(List<LookupKey2> list)
    {
      list.Clear();
      return true;
    }
  }
}
