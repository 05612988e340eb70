/// <summary>
/// Holds a source, a target and a name, all set once in the constructor. Private setters keep them
/// fixed afterwards. Deconstruct returns all three, so callers can unpack a bundle in a single
/// tuple assignment.
/// </summary>
internal sealed class ResultBundle : INamed2 {
    private ContextState _source;
    private ActiveFlag _target;
    private string name;

    public ResultBundle(ContextState source, ActiveFlag target, string name) {
        Source = source;
        Target = target;
        SetName(name);
    }

    internal ContextState Source {
        get {
            return _source;
        }
        private set {
            _source = value;
        }
    }

    internal ActiveFlag Target {
        get {
            return _target;
        }
        private set {
            _target = value;
        }
    }

    public string GetName() {
        return this.name;
    }

    private void SetName(string value) {
        name = value;
    }

    public void Deconstruct(out ContextState source, out ActiveFlag target, out string name) {
        source = Source;
        target = Target;
        name = GetName();
    }
}
