/*
 * Subscribes an observer of T0 values and returns an IDisposable.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface ISubscribable<T0> {
    System.IDisposable Subscribe(IValueObserver<T0> p0);
}
