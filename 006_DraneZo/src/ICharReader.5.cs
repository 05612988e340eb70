/// <summary>
/// Character reader exposing index, line, column, length and remaining count, several peek and read
/// variants, and Mark and Rewind calls that each take either one ohz key or a dictionary of marks.
/// </summary>
internal interface ICharReader {
  int GetIndex();
  char Peek();
  char Read();
  char Current();
  int Mark(ohz key);
  int Mark(System.Collections.Generic.Dictionary<ohz, object> marks);
  int GetLine();
  int Rewind(ohz key);
  int Rewind(System.Collections.Generic.Dictionary<ohz, object> marks);
  char PeekNext();
  char ReadNext();
  int GetColumn();
  int GetLength();
  void Skip(string text);
  System.Collections.Generic.Dictionary<string, object> GetProperties();
  System.Collections.Generic.IDictionary<ohz, object> GetMarks();
  char PeekAt(int offset);
  int GetRemaining();
}
