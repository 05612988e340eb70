/*
 * Contract with two methods, Resolve and Resolve2, each mapping a Node4 to a FilterResult.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IBindingResolver {
    FilterResult Resolve(Node4 p0);
    FilterResult Resolve2(Node4 p0);
}
