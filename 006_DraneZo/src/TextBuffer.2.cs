/// <summary>
/// Abstract binary block whose text is addressed by index, with length, raw bytes, append, insert,
/// removal and indexed get and set.
/// </summary>
internal abstract class TextBuffer : IBinaryBlock
{
  public abstract int GetLength();

  public abstract byte[] GetData();

  public abstract string ReadString(int index);

  public abstract void Append(string text);

  public abstract void Insert(string text, int index);

  public abstract void RemoveAt(int index);

  public abstract string this[int index] { get; set; }
}
