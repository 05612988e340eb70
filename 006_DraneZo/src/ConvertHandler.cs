/*
 * Generic delegate that produces a T0 value from a Cluster of the same type argument.
 */
#nullable disable
internal delegate T0 ConvertHandler<T0>(Cluster<T0> p0);
