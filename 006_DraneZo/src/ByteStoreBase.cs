/// <summary>
/// Abstract base for an indexed store of strings that callers can append to, overwrite by index,
/// truncate to a length, and read back as a byte array.
/// </summary>
internal abstract class ByteStoreBase: xqm
{
  [System.Runtime.CompilerServices.SpecialName]
  public abstract int GetLength();
  public abstract byte[] GetBytes();
  public abstract string GetStringAt(int index);
  public abstract void Append(string value);
  public abstract void SetStringAt(string value, int index);
  public abstract void Truncate(int length);
  /// <summary>
  /// IndexerName gives the compiled indexer property the name Entry instead of the default Item.
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("Entry")]
  public abstract string this[int index]
  {
    get;
    set;
  }

}
