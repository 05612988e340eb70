/*
 * Declares combining two qso values either into a returned qso or into a third qso that the caller
 * supplies.
 */
using DraneZo;

internal interface ICombiner
{
    qso Combine(qso first, qso second);
    void CombineInto(qso first, qso second, qso result);
}
