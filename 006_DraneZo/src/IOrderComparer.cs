/// <summary>
/// Compares two values as a double, and because T is contravariant, a comparer of a base type can
/// serve derived types.
/// </summary>
internal interface IOrderComparer<in T> {
    double Compare(T x, T y);
}
