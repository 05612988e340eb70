/// <summary>
/// Mutable holder of three integer counters, all starting at zero.
/// </summary>
internal sealed class TripleCounter {
internal int Primary;
internal int Secondary;
internal int Tertiary;
}
