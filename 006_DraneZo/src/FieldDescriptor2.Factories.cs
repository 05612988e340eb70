internal sealed partial class FieldDescriptor2 : ErrorBase {
    /// <summary>
    /// Each factory gives the descriptor a different ErrorCode3 kind and sets only the fields that
    /// kind uses. Sized gets a size, Linked a size and a cipher header, and Bare and Simple get
    /// nothing beyond the name.
    /// </summary>
    internal static FieldDescriptor2 CreateSized(string a, int b) {
        FieldDescriptor2 c = new FieldDescriptor2(a, ErrorCode3.Sized);
        c.SetSize(b);
        return c;
    }

    internal static FieldDescriptor2 CreateLinked(string a, CipherHeader b, int c) {
        FieldDescriptor2 d = new FieldDescriptor2(a, ErrorCode3.Linked);
        d.SetSize(c);
        d.SetCipherHeader(b);
        return d;
    }

    internal static FieldDescriptor2 CreateBare(string a) {
        FieldDescriptor2 b = new FieldDescriptor2(a, ErrorCode3.Bare);
        return b;
    }

    /// <summary>
    /// Spanned takes a long offset and a long count in place of the int size that the sized and
    /// linked kinds use, along with a cipher header.
    /// </summary>
    internal static FieldDescriptor2 CreateSpanned(string a, CipherHeader b, long c, long d) {
        FieldDescriptor2 e = new FieldDescriptor2(a, ErrorCode3.Spanned);
        e.SetCipherHeader(b);
        e.SetOffset(c);
        e.SetCount(d);
        return e;
    }

    internal static FieldDescriptor2 CreateSimple(string a) {
        FieldDescriptor2 b = new FieldDescriptor2(a, ErrorCode3.Simple);
        return b;
    }
}
