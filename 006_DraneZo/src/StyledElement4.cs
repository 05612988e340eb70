internal abstract class StyledElement4 : DataBlock2, ccs {
    private float scale;
    private abjw fillStyle;
    private NamedItemList2 borderStyle;
    private bool isVisible;
    /// <summary>
    /// Each subclass interprets one record entry by its ID from the reader.
    /// </summary>
    internal abstract void ProcessEntry(ushort entryId, BinaryStreamReader reader);
    public float GetScale() {
        return scale;
    }
    protected void SetScale(float value) {
        scale = value;
    }
    public abjw GetFillStyle() {
        return fillStyle;
    }
    protected void SetFillStyle(abjw value) {
        fillStyle = value;
    }
    public NamedItemList2 GetBorderStyle() {
        return borderStyle;
    }
    protected void SetBorderStyle(NamedItemList2 value) {
        borderStyle = value;
    }
    /// <summary>
    /// Returns the isVisible flag.
    /// </summary>
    public bool IsEnabled() {
        return isVisible;
    }
    protected void SetIsVisible(bool value) {
        isVisible = value;
    }
}
