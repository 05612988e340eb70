/// <summary>
/// Trims, pads and splits text, with overloads for whole strings and single chars.
/// </summary>
internal interface IContainerNode
{
  string Trim(string p0);

  string Pad(string p0, bool p1, bool p2);

  char Trim(char p0);

  char Pad(char p0);

  char[] Split(char p0);
}
