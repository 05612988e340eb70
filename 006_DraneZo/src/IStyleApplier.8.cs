/// <summary>
/// Applies a float width or a SourceEntry style to an ltm target.
/// </summary>
internal interface IStyleApplier
{
    void ApplyWidth(global::ltm target, float width);
    void ApplyStyle(global::ltm target, SourceEntry style);
}
