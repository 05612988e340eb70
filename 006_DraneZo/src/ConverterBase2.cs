/*
 * Abstract NotifyingCache of T0 values whose subclasses each implement Convert, turning a T1 input
 * into a T0.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal abstract class ConverterBase2<T0, T1> : NotifyingCache<T0> {
    protected abstract T0 Convert(T1 p0);
}
