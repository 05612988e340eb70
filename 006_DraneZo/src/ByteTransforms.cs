/// <summary>
/// Static pass-throughs to DataCodec; the sized variant also passes the input array's length.
/// </summary>
sealed class ByteTransforms
{
   public static byte[] TransformBytes(byte[] b)
   {
      return DataCodec.TransformAll(b);
   }
   public static byte[] TransformBytesSized(byte[] b)
   {
      return DataCodec.TransformPrefix(b,b.Length);
   }
}
