/// <summary>
/// Value type bundling five font descriptor strings; a default instance has all five set to null.
/// </summary>
internal struct FontProperties
{
    public string FontFamily;
    public string FontStyle;
    public string FontWeight;
    public string FontStretch;
    public string FontVariant;
}
