/*
 * Delegate type that tests a float array and returns a yes-or-no answer.
 */
#pragma warning disable 1591

namespace DraneZo;

internal delegate bool FloatArrayPredicate(float[] values);
