/// <summary>
/// Mutable struct of five string fields; a default instance leaves all of them null.
/// </summary>
internal struct TextOptions2
{
    public string Label;

    public string Description;

    public string Prefix;

    public string Suffix;

    public string Tag;
}
