/// <summary>
/// Named style context with a string value that can be read and written.
/// </summary>
internal interface INamedValue : IStyleContext2 {
  string GetName();
  string GetValue();
  void SetValue(string value);
  string ToString();
}
