/// <summary>
/// Holds a ResourceKey built from a name and two integers, plus an optional alias; the constructor
/// sets both once, and only the internal getters read them.
/// </summary>
internal sealed class FontRequest2 {
    private ResourceKey descriptor;

    private string alias;

    public FontRequest2(string name, int first, int second, string alias = null) {
        SetDescriptor(new ResourceKey(name, first, second));
        SetAlias(alias);
    }

    internal ResourceKey GetDescriptor() {
        var request = this;
        return request.descriptor;
    }

    private void SetDescriptor(ResourceKey value) {
        descriptor = value;
    }

    internal string GetAlias() {
        var request = this;
        return request.alias;
    }

    private void SetAlias(string value) {
        alias = value;
    }
}
