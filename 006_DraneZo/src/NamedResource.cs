/// <summary>
/// Pair6 built with base values 0 and 3 that also carries a label string.
/// </summary>
internal sealed class NamedResource : Pair6
{
    private string label;
    public NamedResource(string fontSpec) : base(0, 3) { label = fontSpec; }
    public string GetLabel() { return label; }
}
