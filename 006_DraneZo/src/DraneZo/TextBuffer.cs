/*
 * Abstract text buffer with int-indexed string entries, length, byte conversion, segment lookup,
 * appending, insertion with an int argument, and truncation.
 */
#nullable disable

namespace DraneZo;

internal abstract class TextBuffer : oyz
{
  [System.Runtime.CompilerServices.IndexerName("Item")]
  public abstract string this[int arg0] { get; set; }

  [System.Runtime.CompilerServices.SpecialName]
  public abstract int Length();

  public abstract byte[] ToBytes();

  public abstract string GetSegment(int arg0);

  public abstract void Append(string arg0);

  public abstract void Insert(string arg0, int arg1);

  public abstract void Truncate(int arg0);
}
