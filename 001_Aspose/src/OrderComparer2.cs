/*
 * Orders gya objects ascending by bfuo(); values that are neither less nor greater, such as NaN,
 * compare equal.
 */
using System.Collections;

internal sealed class OrderComparer2 : IComparer
{
  public int Compare(object x, object y)
  {
    gya first = (gya) x;
    gya second = (gya) y;
    if ((double) first.bfuo() < (double) second.bfuo())
      return -1;
    return (double) first.bfuo() <= (double) second.bfuo() ? 0 : 1;
  }
}
