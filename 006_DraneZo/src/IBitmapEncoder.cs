/// <summary>
/// Extends xjv with one Encode call that takes three ints, an abov and a byte array, and returns
/// the interface type so calls can be chained.
/// </summary>
interface IBitmapEncoder : xjv
{
    
    IBitmapEncoder Encode(int p0, int p1, abov p2, int p3, byte[] p4);
}
