/// <summary>
/// Content writer and block box that adds get-set pairs for a level, an offset, a limit, an enabled
/// flag, and primary and fallback CssValue modes.
/// </summary>
internal interface IExtendedWriter : BlockBox, IContentWriter, IPropertySet, System.IDisposable
{
    int GetLevel();

    void SetLevel(int level);

    CssValue GetMode();

    void SetMode(CssValue mode);

    bool IsEnabled4();

    void SetEnabled(bool enabled);

    int GetOffset();

    void SetOffset(int offset);

    int GetLimit();

    void SetLimit(int limit);

    CssValue GetFallbackMode();

    void SetFallbackMode(CssValue mode);
}
