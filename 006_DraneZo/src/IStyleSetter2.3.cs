/// <summary>
/// Setter contract for enabled, visible, property, index and value, plus Reset and Commit.
/// </summary>
internal interface IStyleSetter2
{
    void SetEnabled(bool p_UsePalette);

    void SetProperty(string p_Filename, string p_Format);

    void SetIndex(int p_Alpha);

    void SetValue(string p_FileName);

    void Reset();

    void SetVisible(bool p_UsePalette);

    void Commit();
}
