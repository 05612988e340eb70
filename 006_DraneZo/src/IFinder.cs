/*
 * Finds an instance of reference type T0 and tests whether a given instance matches.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IFinder<T0> where T0 : class {
    T0 Find();
    bool Matches(T0 p0);
}
