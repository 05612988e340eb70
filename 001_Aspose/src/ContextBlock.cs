/// <summary>
/// Record created with a random source and 320 for its base, holding the CacheDimensions that
/// GetContext returns.
/// </summary>
internal sealed class ContextBlock : RecordBase3
{
   private CacheDimensions dimensions;

   public ContextBlock(RandomSource3 random, CacheDimensions dimensions)
      : base(random, 320)
   {
      this.dimensions = dimensions;
   }

   public CacheDimensions GetContext()
   {
      return dimensions;
   }
}
