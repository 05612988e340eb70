/// <summary>
/// Value wrapper around a reflected MethodBase. Value reads and writes it through a cast, Assign
/// copies from another wrapper of kind 4, and Clone builds a new wrapper with the same method and
/// kind.
/// </summary>
internal sealed class MethodReference : ValueBase {
    private const int MethodKind = 4;
    private System.Reflection.MethodBase method;
    public System.Reflection.MethodBase Method() {
        return method;
    }
    public void Method(System.Reflection.MethodBase a) {
        method = a;
    }
    public System.IntPtr FunctionPointer() {
        // Throws NullReferenceException if no method has been set.
        return Method().MethodHandle.GetFunctionPointer();
    }
    public override object Value {
        get {
            return Method();
        }
        set {
            Method((System.Reflection.MethodBase)value);
        }
    }
    public override ValueBase Assign(ValueBase a) {
        // The kind is copied before the check, so a rejected source still leaves its kind on this
        // instance.
        this.Kind(a.GetKind());
        if (a.Kind() == MethodKind) {
            Method(((MethodReference)a).Method());
        } else {
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
    public override ValueBase Clone() {
        MethodReference a = new MethodReference();
        // The clone shares the same MethodBase object with the original.
        a.Method(method);
        a.Kind(GetKind());
        return a;
    }
}
