/// <summary>
/// Plain string value holder with separate get and set methods.
/// </summary>
internal interface INamedValue {
  void SetValue(string value);
  string GetValue();
}
