/// <summary>
/// An immutable pair of an optional FunctionWrapper descriptor and an object value. The
/// one-argument constructor leaves the descriptor null, and the byte-array overload stores that
/// same array as the value.
/// </summary>
internal sealed class DescriptorValuePair {

    private readonly FunctionWrapper descriptor;

    private readonly object value;

    public DescriptorValuePair(object c) {
        this.descriptor = null;
        this.value = c;
    }

    public DescriptorValuePair(FunctionWrapper c, byte[] e) {
        this.descriptor = c;
        this.value = e;
    }

    public DescriptorValuePair(FunctionWrapper c, object e) {
        this.descriptor = c;
        this.value = e;
    }

    public FunctionWrapper GetDescriptor() {
        return this.descriptor;
    }

    public object GetValue() {
        return this.value;
    }
}
