/// <summary>
/// Abstract base that keeps the stream and render settings given at construction. GetContext
/// returns those settings, and subclasses supply Flush and ReadCount.
/// </summary>
internal abstract class StreamReaderBase
{
   private RenderSettings3 settings;
   private System.IO.Stream stream;
   public abstract void Flush();
   public abstract int ReadCount();
   public StreamReaderBase(System.IO.Stream stream, RenderSettings3 settings)
   {
      this.stream = stream;
      this.settings = settings;
   }
   public RenderSettings3 GetContext()
   {
      return settings;
   }
   public System.IO.Stream GetStream()
   {
      return stream;
   }
}
