/// <summary>
/// Holds session settings: two modes, two on/off options, an offset, a count and a text encoding.
/// The constructor sets every field through its public setter, so the defaults pass the same checks
/// as later changes. Only the mode setters and the count setter validate their input, and they
/// throw instead of clamping. The remaining setters accept any value, including a null encoding.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class SessionState2 {
    private SessionMode primaryMode;
    private SessionMode secondaryMode;
    private int count;
    private SessionOption firstOption;
    private SessionOption secondOption;
    private int offset;
    private System.Text.Encoding encoding;
    internal SessionState2() {
        SetPrimaryMode(SessionMode.None);
        SetSecondaryMode(SessionMode.None);
        SetSecondOption(SessionOption.Off);
        SetFirstOption(SessionOption.On);
        SetOffset(0);
        // Count starts at 1 because SetCount rejects anything lower.
        SetCount(1);
        SetEncoding(EncodingFactory.GetDefault());
    }
    public SessionMode GetPrimaryMode() {
        return primaryMode;
    }
    public void SetPrimaryMode(SessionMode mode) {
        // The range test relies on the enum's numeric order: every value from None through
        // ReadWrite is accepted.
        if (mode >= SessionMode.None && mode <= SessionMode.ReadWrite) {
            primaryMode = mode;
            return;
        }
        throw new System.ArgumentException(StringTable5.Lookup(-845068686));
    }
    public SessionMode GetSecondaryMode() {
        return secondaryMode;
    }
    public void SetSecondaryMode(SessionMode mode) {
        // This check is narrower than the primary mode's: it accepts None through Read, plus
        // ReadWrite, so any value that lies between Read and ReadWrite is rejected.
        if ((mode >= SessionMode.None && mode <= SessionMode.Read) || mode == SessionMode.ReadWrite) {
            secondaryMode = mode;
            return;
        }
        throw new System.ArgumentException(StringTable5.Lookup(-845068686));
    }
    public SessionOption GetFirstOption() {
        return firstOption;
    }
    public void SetFirstOption(SessionOption option) {
        firstOption = option;
    }
    public SessionOption GetSecondOption() {
        return secondOption;
    }
    public void SetSecondOption(SessionOption option) {
        secondOption = option;
    }
    public int GetOffset() {
        return offset;
    }
    public void SetOffset(int newOffset) {
        offset = newOffset;
    }
    public int GetCount() {
        return count;
    }
    public void SetCount(int newCount) {
        // Zero and negative counts throw ArgumentOutOfRangeException, so count stays at least 1.
        if (newCount < 1) {
            throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-845068764), StringTable5.Lookup(-845068759));
        }
        count = newCount;
    }
    internal System.Text.Encoding GetEncoding() {
        return encoding;
    }
    internal void SetEncoding(System.Text.Encoding newEncoding) {
        encoding = newEncoding;
    }
}
