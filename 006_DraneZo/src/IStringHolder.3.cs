/// <summary>
/// Holds a value that can be read and written both as a string and as a short.
/// </summary>
internal interface IStringHolder
{
  string GetStringValue();
  void SetStringValue(string value);
  short GetShortValue();
  void SetShortValue(short value);
}
