/*
 * Generic delegate that maps a T1 argument to a T0 result; the result type is listed first.
 */
#nullable disable
namespace DraneZo;

internal delegate T0 Transformer<T0, T1>(T1 arg0);
