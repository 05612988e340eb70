/// <summary>
/// Named resource node built from options, with a label fixed at construction and a lock flag that
/// callers may read and change; it reports its kind as NamedResource.
/// </summary>
internal sealed class NamedResource2 : EmptyMarker, IInputSource2, BlockBox, IContentWriter, IPropertySet, System.IDisposable {
    private bool locked;
    private string label;
    public NamedResource2(string name, NodeOptions options) : base(options) {
        SetLabel(name);
    }
    public bool IsLocked2 {
        get { return locked; }
        set { locked = value; }
    }
    public string Label7 {
        get { return label; }
    }
    private void SetLabel(string value) {
        label = value;
    }
    public override NodeKind8 Font {
        get { return NodeKind8.NamedResource; }
    }
}
