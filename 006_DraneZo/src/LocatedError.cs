internal sealed class LocatedError : ScriptException2
{
  public string Tag;
  public int Line;
  public int Column;

  /// <summary>
  /// Stores the tag and position. The text output uses ResolveLineNumber rather than the Line
  /// field.
  /// </summary>
  public LocatedError(string tag, int line, int column, IRowCounter isWhite)
    : base(isWhite)
  {
    this.Tag = tag;
    this.Line = line;
    this.Column = column;
  }

  public override string ToString()
  {
    // When the engine implements ICounterSet, the line number is cast to ushort and shown as a
    // single character rather than as digits.
    return this.engine is ICounterSet ? StringDecoder2.GetString(1580707944) + ((char) (ushort) this.ResolveLineNumber()).ToString() + StringDecoder2.GetString(1580707855) + this.Tag + StringDecoder2.GetString(1580708116) : StringDecoder2.GetString(1580707841) + this.ResolveLineNumber().ToString() + StringDecoder2.GetString(1580707877) + this.Tag + StringDecoder2.GetString(1580708116);
  }
}
