/// <summary>
/// PDF object holding a number and a string, each of which can be read and set.
/// </summary>
internal interface IStringValue : IPdfObject {
  double GetNumber();
  void SetNumber(double value);
  string GetValue();
  void SetValue(string value);
}
