/*
 * A generic delegate that maps one T0 value to a T1 result.
 */
using DraneZo;

internal delegate T1 Projection<T0, T1>(T0 text);
