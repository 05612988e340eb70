/// <summary>
/// Contract for a unit plus a width and a height, each of which may be null.
/// </summary>
internal interface IDimensionHolder {
  ewx GetUnit();
  void SetUnit(ewx unit);
  System.Nullable<float> GetWidth();
  void SetWidth(System.Nullable<float> width);
  System.Nullable<float> GetHeight();
  void SetHeight(System.Nullable<float> height);
}
