/// <summary>
/// Holds frame geometry as get and set pairs for nmj size and origin, a float scale and visibility.
/// Its shk items can be replaced as a whole list or added and removed one at a time.
/// </summary>
internal interface IFrameLayout {
    nmj GetFrameSize();
    void SetFrameSize(nmj size);
    nmj GetFrameOrigin();
    void SetFrameOrigin(nmj origin);
    float GetFrameScale();
    void SetFrameScale(float scale);
    bool IsFrameVisible();
    void SetFrameVisible(bool visible);
    void SetFrameItems(System.Collections.Generic.List<shk> items);
    void AddFrameItem(shk item);
    ktx GetFrameBounds();
    void RemoveFrameItem(shk item);
}
