/*
 * DOM element holding one numeric value, readable as int, uint, long, float or double and set from
 * a double.
 */
#nullable disable
internal interface IDocumentRef : IDomElement
{
  int GetIntValue();

  uint GetUnsignedValue();

  double GetDoubleValue();

  long GetLongValue();

  float GetFloatValue();

  double GetTextValue();

  void SetValue(double p0);

  string ToString();
}
