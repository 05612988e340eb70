/*
 * Abstract pool of names that also supplies checksum bytes. Subclasses implement counting, access
 * by position, registration, insertion and removal.
 */
using System.Runtime.CompilerServices;

#nullable disable
internal abstract class StringPool : IChecksumSource
{
  [SpecialName]
  public abstract int GetCount();

  public abstract byte[] GetChecksumBytes();

  public abstract string GetNameAt(int p0);

  public abstract void Register(string p0);

  public abstract void Insert(string p0, int p1);

  public abstract void RemoveAt(int p0);

  /// <summary>
  /// IndexerName exposes this indexer as Names rather than the default Item to languages that see
  /// indexers as properties.
  /// </summary>
  [IndexerName("Names")]
  public abstract string this[int p0] { get; set; }
}
