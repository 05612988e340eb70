/// <summary>
/// Base for property bags that hold an integer range, a source range and an ObjectSlots store.
/// Subclasses read and write slots by index, while TakeSnapshot and AddItem get and set the store's
/// first slot.
/// </summary>
internal abstract class PropertyBagBase {
    public IntRange2 Owner;
    public SourceRange Parent;
    internal ObjectSlots Attributes = new ObjectSlots();
    protected PropertyBagBase() {
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected object GetAttribute(int a) {
        return Attributes[a];
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    protected void SetAttribute(int a, object b) {
        Attributes[a] = b;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public object TakeSnapshot() {
        // Attributes is assignable, so a nulled store yields null here instead of throwing.
        if (Attributes == null) {
            return null;
        }
        return Attributes.GetFirst();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void AddItem(object a) {
        // Recreates the store when it has been nulled, so a write made after that point is kept.
        if (Attributes == null) {
            Attributes = new ObjectSlots();
        }
        Attributes.SetFirst(a);
    }
    protected virtual string Describe() {
        return ToString();
    }
}
