/// <summary>
/// Component of kind 3 that holds an optional StyledElement2. It can render only while it holds no
/// reference. Run disposes the reference if there is one but does not clear the field. Matches adds
/// to the base test that the other side is a ResourceReference holding the same reference object.
/// </summary>
internal sealed class ResourceReference : ComponentBase3 {
    private StyledElement2 _reference;
    internal ResourceReference(TokenKind3 kind, StyledElement2 reference) : base((ComponentKind)3, kind) {
        _reference = reference;
    }
    internal ResourceReference(TokenKind3 kind, StyledElement2 reference, byte flags) : base((ComponentKind)3, kind, flags) {
        _reference = reference;
    }
    internal StyledElement2 GetReference() {
        return _reference;
    }
    internal void SetReference(StyledElement2 reference) {
        _reference = reference;
    }
    internal override bool CanRender() {
        return _reference == null;
    }
    internal override void Run() {
        if (_reference != null) {
            _reference.Dispose();
        }
    }
    internal override bool Matches(ComponentBase3 other, bool strict = true) {
        if (!base.Matches(other, strict)) {
            return false;
        }
        // A null reference never matches, not even another ResourceReference whose reference is
        // also null.
        if (_reference == null) {
            return false;
        }
        ResourceReference that = other as ResourceReference;
        return that != null && (object)_reference == (object)that._reference;
    }
}
