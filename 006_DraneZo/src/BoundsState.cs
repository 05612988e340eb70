/// <summary>
/// Holds a snapshot of layout bounds, compared by value across all eight members: an optional
/// offset and rectangle, start and end style declarations, header, footer and border property sets,
/// and a margin pair. The copy constructor copies each member across, so the copy and its source
/// refer to the same style, property-set and margin objects.
/// </summary>
internal struct BoundsState : System.IEquatable<BoundsState>
{
    private float? _offset;

    public CssStyleDeclaration Start;

    public CssStyleDeclaration End;

    private System.Drawing.RectangleF? _bounds;

    public IPropertySet Header;

    public IPropertySet Footer;

    public System.Tuple<float, float> Margin;

    public IPropertySet Border;

    public BoundsState(BoundsState source)
    {
        SetOffset(source.GetOffset());
        Start = source.Start;
        End = source.End;
        SetBounds(source.GetBounds());
        Header = source.Header;
        Footer = source.Footer;
        Margin = source.Margin;
        Border = source.Border;
    }

    internal float? GetOffset()
    {
        return this._offset;
    }

    internal void SetOffset(float? value)
    {
        this._offset = value;
    }

    internal System.Drawing.RectangleF? GetBounds()
    {
        return this._bounds;
    }

    internal void SetBounds(System.Drawing.RectangleF? value)
    {
        this._bounds = value;
    }

    public bool Equals(BoundsState other)
    {
        // Offset and bounds compare as nullables, so two empty ones are equal. The reference-typed
        // members go through the static object.Equals, so two nulls match and otherwise the member
        // type's own Equals decides.
        return GetOffset().Equals(other.GetOffset()) && Equals(Start, other.Start)
                                                     && Equals(End, other.End)
                                                     && GetBounds().Equals(other.GetBounds()) && Equals(Header, other.Header)
                                                     && Equals(Footer, other.Footer) && Equals(Margin, other.Margin)
                                                     && Equals(Border, other.Border);
    }

    public override int GetHashCode()
    {
        // Folds members in the same order Equals checks them: the running hash is multiplied by
        // 397, then xored with the next member's hash. A null member, or an empty offset or
        // bounds, contributes 0.
        var hash = ((GetOffset().GetHashCode() * 397 ^ (Start != null ? Start.GetHashCode() : 0)) * 397
                    ^ (End != null ? End.GetHashCode() : 0)) * 397;
        var bounds = GetBounds();
        var boundsHash = bounds.HasValue ? bounds.Value.GetHashCode() : 0;
        return ((((hash ^ boundsHash) * 397 ^ (Header != null ? Header.GetHashCode() : 0)) * 397
                 ^ (Footer != null ? Footer.GetHashCode() : 0)) * 397
                ^ (Margin != null ? Margin.GetHashCode() : 0)) * 397 ^ (Border != null ? Border.GetHashCode() : 0);
    }
}
