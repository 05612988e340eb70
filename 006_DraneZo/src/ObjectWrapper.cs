/*
 * Holds one string behind the IConfigSource interface and returns it through GetTag,
 * GetWrappedText and ToString, while GetString and OpenStream yield null for it.
 */
using System.IO;

internal sealed class ObjectWrapper : IConfigSource
{
  private object value;

  internal ObjectWrapper(string a) => this.value = a;

  public bool IsReadOnly() => false;

  public bool IsSeekable() => false;

  public bool IsWritable() => true;

  public bool IsValid() => false;

  public object GetTag() => this.value;

  public string GetString()
  {
    // IsReadOnly returns false, so this returns null.
    return this.IsReadOnly() ? this.GetTag() as string : null;
  }

  public Stream OpenStream() => this.GetTag() as Stream;

  public string GetWrappedText()
  {
    return this.value as string;
  }

  public override string ToString() => this.IsWritable() ? this.GetWrappedText() : base.ToString();
}
