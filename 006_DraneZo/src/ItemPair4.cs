/// <summary>
/// Holds two BindingResult2 values that are set only through the constructor. Because the setters
/// are private, the pair cannot change from outside, and Deconstruct lets callers unpack it with
/// tuple syntax.
/// </summary>
internal sealed class ItemPair4 {
    private BindingResult2 first;
    private BindingResult2 second;
    
    public ItemPair4(BindingResult2 first, BindingResult2 second) {
        this.SetFirst(first);
        this.SetSecond(second);
    }
    
    internal BindingResult2 GetFirst() {
        return first;
    }
    
    private void SetFirst(BindingResult2 value) {
        first = value;
    }
    
    internal BindingResult2 GetSecond() {
        return second;
    }
    
    private void SetSecond(BindingResult2 value) {
        second = value;
    }
    
    public void Deconstruct(out BindingResult2 first, out BindingResult2 second) {
        first = this.GetFirst();
        second = this.GetSecond();
    }
}
