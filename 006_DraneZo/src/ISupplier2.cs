/// <summary>
/// Covariant in T, so a supplier of a derived type can stand in for one of its base.
/// </summary>
internal interface ISupplier2<out T> {
    T Supply();
}
