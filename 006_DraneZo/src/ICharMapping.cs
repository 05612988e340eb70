/// <summary>
/// Converts characters, nullable characters or integer codes to strings and back, and reports a
/// name and an encoding name.
/// </summary>
internal interface ICharMapping {
    string Encode(char value);
    string Encode(char? value);
    string Encode(int value);
    string Encode(int? value);
    int GetCode(string text);
    int GetCode(char value);
    char GetChar(string text);
    string GetName();
    string GetEncodingName();
}
