/*
 * Delegate mapping a T0 to a T1, where the constraint requires T1 to be T0 or derive from it.
 */
using System;

internal delegate T1 Converter<T0, T1>(T0 value) where T1 : T0;
