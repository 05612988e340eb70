/// <summary>
/// Mutable record of a name, content bytes, integer flags, two long values named created and
/// modified, and signature bytes, exposed through plain get/set pairs. The byte arrays are stored
/// and returned as the same references, so callers share them.
/// </summary>
sealed class NamedEntry
{
   private string name;

   private byte[] content;

   private int flags;

   private long created;

   private long modified;

   private byte[] signature;

   public string GetName() => this.name;

   public void SetName(string value) => name = value;

   public byte[] GetContent() => this.content;

   public void SetContent(byte[] value) => content = value;

   public int GetFlags() => this.flags;

   public void SetFlags(int value) => flags = value;

   public long GetCreated() => this.created;

   public void SetCreated(long value) => created = value;

   public long GetModified() => this.modified;

   public void SetModified(long value) => modified = value;

   public byte[] GetSignature() => this.signature;

   public void SetSignature(byte[] value) => signature = value;
}
