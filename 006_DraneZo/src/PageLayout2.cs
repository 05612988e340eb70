/// <summary>
/// Holds a page size and margins, neither of which may be null, and copies both when cloned.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class PageLayout2 {
    private ProfileSet margins;
    private LineSegment2 pageSize;
    /// <summary>
    /// Goes through the setters so that the null checks also apply at construction.
    /// </summary>
    public PageLayout2(LineSegment2 pageSize, ProfileSet margins) {
        SetPageSize(pageSize);
        SetMargins(margins);
    }
    public LineSegment2 GetPageSize() {
        return pageSize;
    }
    public void SetPageSize(LineSegment2 value) {
        ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        pageSize = value;
    }
    public ProfileSet GetMargins() {
        return margins;
    }
    public void SetMargins(ProfileSet value) {
        ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        margins = value;
    }
    /// <summary>
    /// MemberwiseClone alone would share both objects with the original, so each is replaced with
    /// the result of Duplicate or CloneDeep.
    /// </summary>
    internal PageLayout2 CloneLayout() {
        PageLayout2 clone = (PageLayout2)MemberwiseClone();
        clone.SetPageSize(GetPageSize().Duplicate());
        clone.SetMargins(GetMargins().CloneDeep());
        return clone;
    }
    private static LineSegment2 CreateDefaultPageSize() {
        return new LineSegment2(Measurement.CreateHzmSecond(210d), Measurement.CreateHzmSecond(297d));
    }
}
