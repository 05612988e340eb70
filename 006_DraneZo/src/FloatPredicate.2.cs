/*
 * Delegate type that tests a float array and returns a bool.
 */
using System.Runtime.CompilerServices;

    internal delegate bool FloatPredicate(float[] ranges);
