/// <summary>
/// Converts between chars, ints and their text forms, with nullable overloads, and gives a name and
/// a label.
/// </summary>
internal interface IValueConverter
{
  string ToText(char value);

  string ToText(char? value);

  string ToText(int value);

  string ToText(int? value);

  int ToCode(string value);

  int ToCode(char value);

  char GetChar(string value);

  string GetName();

  string GetLabel();
}
