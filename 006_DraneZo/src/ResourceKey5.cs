/// <summary>
/// Describes a resource slice: lower-cased name and category, the stream source, and an offset and
/// length, all fixed at construction.
/// </summary>
internal class ResourceKey5
{
   private string name;
   private string category;
   private StreamSource2 source;
   private long offset;
   private long length;
   private ResourceKey5(string name, string category, StreamSource2 source, long offset, long length = -1L)
   {
      this.offset = offset;
      // ToLower here uses the current culture.
      this.name = name != null ? name.ToLower() : name;
      this.category = category != null ? category.ToLower() : null;
      this.source = source;
      // A length of -1 means the whole source length. With a null source the length stays -1.
      if (length == -1L && source != null)
      {
         this.length = source.GetLength();
      }
      else
      {
         this.length = length;
      }
   }
   public string GetName()
   {
      return name;
   }
   public string GetCategory()
   {
      return category;
   }
   public StreamSource2 GetSource()
   {
      return source;
   }
   public long GetOffset()
   {
      return offset;
   }
   public long GetLength()
   {
      return length;
   }
}
