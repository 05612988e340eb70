/// <summary>
/// DOM element holding a number and a text value, each readable and writable.
/// </summary>
internal interface IValueNode : IDomElement
{
  double GetNumber();

  void SetNumber(double p0);

  string GetText();

  void SetText(string p0);
}
