/// <summary>
/// Keeps the wrapped exception while handing its XML string form to the base constructor.
/// </summary>
internal sealed class WrappedException3 : TextEncodingHelper {
    private System.Exception inner;

    public WrappedException3(System.Exception a) : base(ExceptionXmlWriter.ToXmlString(a)) {
        inner = a;
    }

    internal System.Exception GetInner() {
        return inner;
    }
}
