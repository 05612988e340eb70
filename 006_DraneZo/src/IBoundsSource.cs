/// <summary>
/// Get/set pairs for a size unit and for nullable float minimum and maximum bounds, so either bound
/// can hold no value.
/// </summary>
internal interface IBoundsSource
{
    ElementSizeSource GetUnit();
    void SetUnit(ElementSizeSource unit);
    System.Nullable<float> GetMinimum();
    void SetMinimum(System.Nullable<float> value);
    System.Nullable<float> GetMaximum();
    void SetMaximum(System.Nullable<float> value);
}
