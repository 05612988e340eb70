/// <summary>
/// Holds layout settings: four integers given at construction, plus a label and an enabled flag set
/// afterwards, all behind getters and setters that store values without checks.
/// </summary>
internal class LayoutOptions {
    private int m_width;
    private int m_height;
    private int m_spacing;
    private int m_padding;
    private string m_label;
    private bool m_enabled;

    /// <summary>
    /// Maps mBx to width, mBy to height, maX to spacing and maY to padding; label stays null and
    /// enabled stays false until they are set.
    /// </summary>
    public LayoutOptions(int mBx, int mBy, int maX, int maY) {
        SetWidth(mBx);
        SetHeight(mBy);
        SetSpacing(maX);
        SetPadding(maY);
    }

    internal int GetWidth() {
        return m_width;
    }

    internal void SetWidth(int value) {
        m_width = value;
    }

    internal int GetHeight() {
        return m_height;
    }

    internal void SetHeight(int value) {
        m_height = value;
    }

    internal int GetSpacing() {
        return m_spacing;
    }

    internal void SetSpacing(int value) {
        m_spacing = value;
    }

    internal int GetPadding() {
        return m_padding;
    }

    internal void SetPadding(int value) {
        m_padding = value;
    }

    internal string GetLabel() {
        return m_label;
    }

    internal void SetLabel(string value) {
        m_label = value;
    }

    internal bool IsEnabled() {
        return m_enabled;
    }

    internal void SetEnabled(bool value) {
        m_enabled = value;
    }
}
