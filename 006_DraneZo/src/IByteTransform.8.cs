/// <summary>
/// Encode turns a byte array into a gpx; Decode takes bytes and returns bytes.
/// </summary>
internal interface IByteTransform
{
    gpx Encode(byte[] arg0);

    byte[] Decode(byte[] arg0);
}
