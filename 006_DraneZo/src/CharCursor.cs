/// <summary>
/// Character cursor with inert defaults: never empty, peek yields '\0', writes are ignored and
/// Rewind is unsupported. ReadChar returns PeekChar and Clone is shallow.
/// </summary>
internal abstract class CharCursor : ICursor2<char>, System.ICloneable
{
    public virtual bool IsEmpty() { return false; }
    public virtual char PeekChar() { return '\0'; }

    public char ReadChar() { return this.PeekChar(); }
    public virtual void Rewind() { throw new System.NotSupportedException(); }
    public virtual void Write(char item) { }
    public virtual object Clone() { return this.MemberwiseClone(); }
}
