/// <summary>
/// Plain holder pairing a StyleOverlay with a title and a label.
/// </summary>
internal sealed class ItemDescriptor2
{
    internal StyleOverlay content;
    internal string title;
    internal string label;
}
