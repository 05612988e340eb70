/// <summary>
/// Two contracts. One reads out integer width and height. The other is a range editor that reports
/// its length and value, clears the whole range or one index, collapses and expands, and applies or
/// removes named settings on a target, with or without a value.
/// </summary>
internal interface IDimensions {
    int GetWidthValue();
    int GetHeightValue();
}
internal interface IRangeEditor {
    long GetRangeLength();
    object GetRangeValue();
    void ClearRange();
    void ClearRangeAt(int index);
    void CollapseRange();
    void ExpandRange();
    void ApplyRange(object target, string name);
    void ApplyRangeWithValue(object target, string name, string value);
    void RemoveRange(object target, string name);
    void RemoveRangeWithValue(object target, string name, string value);
}
