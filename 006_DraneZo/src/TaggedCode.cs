/*
 * Holds a font name and a byte code, which stays 0 when the one-argument constructor is used.
 */
#nullable disable
internal sealed class TaggedCode
{
  private string name;
  private byte code;

  internal TaggedCode(string fontName) => this.name = fontName;

  internal TaggedCode(string fontName, byte code)
    : this(fontName)
  {
    this.code = code;
  }

  internal string GetName() => this.name;

  internal byte GetCode() => this.code;
}
