/// <summary>
/// Holds an inner and an outer VisitItemAJ range, each settable.
/// </summary>
internal interface IRangeHolder {
    VisitItemAJ GetRange();
    void SetRange(VisitItemAJ range);
    VisitItemAJ GetOuterRange();
    void SetOuterRange(VisitItemAJ range);
}
